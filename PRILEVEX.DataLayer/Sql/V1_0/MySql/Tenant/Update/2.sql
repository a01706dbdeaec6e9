-- V2: the search indexer reads mftSearch by state.
CREATE INDEX IF NOT EXISTS state ON mftSearch (state);
