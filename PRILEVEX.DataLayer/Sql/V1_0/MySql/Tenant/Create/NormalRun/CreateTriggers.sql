USE `{0}`;
-- No table triggers: rows a trigger writes add to the row count that the Update and Delete procedures must keep at 1 (mftSearch is kept by mftSearchSync).
