/*
 * Keeps the Lucene search index in step with the search rows stored in the database by polling in
 * a loop. Start blocks the calling thread. It runs UpdateLuceneIndexes every MS_TO_WAIT
 * milliseconds and calls LuceneSearch.Optimize every 30th cycle, until Stop sets the flag that
 * StopThread reports. Each row's state letter decides its path: "D" rows are removed from the
 * index and deleted, while "U" and "I" rows are written to the index and then have their state
 * cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.WorkerThread;
using PRILEVEX.DataLayer;
using PRILEVEX.Search;

namespace PRILEVEX.UploadManager.Search
{
    class CreateLuceneIndexFromDb : StartableStoppable 
    {
        /// <summary>
        /// Pause after each sync cycle. With the default 5000 ms and the 30-cycle counter below,
        /// optimization runs at most about once every 150 seconds.
        /// </summary>
        internal int MS_TO_WAIT = 5000;
        internal bool stopThread = false;
        internal bool isStarted = false;


        public void Start()
        {
            try
            {
                Logger.Log("Starting Lucene Index sync...", null, false, Severity.Verbose);
                int count = 0;
                // A second Start call while the loop is running returns at once instead of
                // starting another loop on the same instance.
                if (isStarted)
                {
                    return;
                }
                isStarted = true;
                while (StopThread() == false)
                {
                    isStarted = true;
                    try
                    {
                        this.UpdateLuceneIndexes();
                    }
                    catch (Exception ex)
                    {
                        // Errors from one cycle are logged and the loop carries on, so the same
                        // rows are tried again after the pause.
                        Logger.Log(ex.ToString(), null, false, Severity.Verbose);
                    }
                    System.Threading.Thread.Sleep(this.MS_TO_WAIT);
                    ++count;
                    // count goes 1 to 30 and is reset to 0 here, so Optimize runs on cycles 30,
                    // 60, 90 and so on.
                    if (count == 30)
                    {
                        count = 0;
                        Logger.D("Optimizing Lucene Index sync...", null, false);
                        try
                        {
                            LuceneSearch.Optimize();
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(ex.ToString(), null, false, Severity.Verbose);
                        }
                    }
                }
                isStarted = false;
                Logger.Log("Stopped Lucene Index sync...", null, false, Severity.Verbose);
            }
            catch (Exception e)
            {
                isStarted = false;
                Logger.Log(e.ToString(), null, false, Severity.Verbose);
            }
        }

        public void Stop()
        {
             isStarted = false;
             stopThread = true;
        }


        public bool IsStarted
        {
            get
            {
                return isStarted;
            }
        }

        /// <summary>
        /// Virtual so a derived class can supply its own stop condition. The loop checks it once
        /// per cycle, so after Stop the loop can still finish its current sleep of up to MS_TO_WAIT
        /// before ending.
        /// </summary>
        protected virtual bool StopThread()                              
        {
            return stopThread;                                                            
        }

      



        public void UpdateLuceneIndexes()
        {
            // process all the Deletes
            var provider = CodataProvider.GetProvidersForAllCompanies().ToList().FirstOrDefault();

            // Deleted rows are cleared from the index before the database row goes, so a failure
            // in between leaves the row in place to retry.
            var searches = provider.SearchProvider.GetByState("D");
            foreach (var search in searches)
            {
                LuceneSearch.ClearLuceneIndexRecord(search.Id);
                search.Delete();
            }

            // process all the Inserts and Updates
            searches = provider.SearchProvider.GetByState("U");
            // Updates and inserts are handled alike because AddUpdateLuceneIndex covers both cases
            // in one call.
            searches.AddRange(provider.SearchProvider.GetByState("I"));

            var search_data = searches.Select(ToSearchData);
            LuceneSearch.AddUpdateLuceneIndex(search_data);

            // States are cleared only after the index write returns. If AddUpdateLuceneIndex
            // throws, the rows keep "U" or "I" and are picked up again in the next cycle.
            searches.ForEach(s => { s.State = ""; s.Update(); });
        }

        /// <summary>
        /// Maps a stored search row to the index document type. Convert.ToInt32 throws an
        /// OverflowException when the Id does not fit in an int.
        /// </summary>
        static SearchData ToSearchData(PRILEVEX.DataLayer.Schema.Search s)
        {
            return new SearchData
                {
                    Body = s.Body,
                    FileName = s.Filename,
                    FileTransferId = s.FilesTransferId.ToString(),
                    SearchId = Convert.ToInt32(s.Id),
                    Recepiet = s.Recipient,
                    Sender = s.Sender,
                    Subject = s.Subject
                };
        }
    }
}
