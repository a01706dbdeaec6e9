/*
 * Wraps one FilterExpression search against a TextSearcher so it can run as a worker body.
 * ExecuteSync stores the results and then signals the supplied AutoResetEvent. Found, FoundCount
 * and WordFound should be read only after that signal; until then they hold false, 0 and null.
 */
using System;
using System.Threading;

namespace QuariTo.Common
{
    public class FilterExpressionSearchHandler
    {
        private AutoResetEvent _evt;
        private FilterExpression _fe;
        private TextSearcher _ts;
        private bool _wholeWord;
        private bool _countMultiple;
        private bool _found;
        private int _foundCount;
        private string _wordFound;
        
        public FilterExpressionSearchHandler(AutoResetEvent evt, FilterExpression fe, TextSearcher ts, bool wholeWord, bool countMultiple)
        {
            _evt = evt;
            _fe = fe;
            _ts = ts;
            _wholeWord = wholeWord;
            _countMultiple = countMultiple;

            _found = false;
            _foundCount = 0;
            _wordFound = null;
        }

        /// <summary>
        /// worker method to search the log entry
        /// </summary>
        public void ExecuteSync()
        {
            try
            {
                _found = _fe.Search( _ts, _wholeWord, _countMultiple, out _foundCount, out _wordFound );
                // The event is set only after the results are stored, so a waiter woken by it sees
                // them. If Search throws, the exception is swallowed below and the event is never
                // set.
                _evt.Set();
            }
            catch (ThreadAbortException)
            {
                
            }
            catch ( Exception )
            {
            }
        }

        public bool Found 
        {
            get { return _found; } 
        }

        public int FoundCount 
        {
            get { return _foundCount; }
        }

        public string WordFound
        {
            get { return _wordFound; }
        }
    }
}
