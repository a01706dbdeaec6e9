/*
 * Matches command-line tokens against a set of named arguments. Callers Add Argument definitions,
 * then TryParse has each one scan the whole args array. A token matches when it starts with '-' or
 * '/' and the rest equals the argument name, ignoring case. A matching argument takes the next
 * token as its value if it has one. Arguments that appear are collected into an ArgumentList for
 * lookup by name, while WantsHelp and PrintHelp handle a separate '?' switch and an aligned
 * listing.
 */
using System;
using System.Collections.Generic;

namespace QuariTo.Common
{
    public class CommandLineParser
    {
        private List<Argument> _arguments;
        /// <summary>
        /// Only the first character of each entry is compared with a token; the first entry also
        /// prefixes names in PrintHelp.
        /// </summary>
        private string[] _separators = new string[] { "-", "/" };

        public CommandLineParser()
        {
            _arguments = new List<Argument>();
        }
        public void Add(Argument argument)
        {
            _arguments.Add(argument);
        }
        /// <summary>
        /// Stops with false at the first required argument that has no value, leaving arguments
        /// holding only those matched before it; results follow registration order, not
        /// command-line order.
        /// </summary>
        public bool TryParse(string[] args, out ArgumentList arguments)
        {
            // Initialize argument list
            arguments = new ArgumentList();

            bool exists;
            foreach(Argument a in _arguments)
            {
                if(!a.Parse(_separators, args, out exists)) return false;
                if(exists) arguments.Add(a);
            }
            return true;
        }
        /// <summary>
        /// True when any token is a separator plus '?', such as "/?" or "-?"; empty tokens are
        /// skipped so arg[0] cannot throw.
        /// </summary>
        public bool WantsHelp(string[] args)
        {
            foreach(string arg in args)
                if(!string.IsNullOrEmpty(arg))
                    if(Array.Exists<string>(_separators, s => s[0] == arg[0]))
                        if(string.Compare(arg.Substring(1), "?", true) == 0)
                            return true;
            return false;
        }
        public void PrintHelp()
        {
            int alignTo = 0;
            foreach(Argument a in _arguments)
                if(a.Name.Length > alignTo)
                    alignTo = a.Name.Length;
            // Pads to two columns past the longest name; e.g. names "in" and "output" give alignTo
            // 8, so "in" gets 6 spaces and "output" 2.
            alignTo += 2;

            foreach(Argument a in _arguments)
                Console.WriteLine("{0}{1}{2}{3}", _separators[0], a.Name, StringUtils.GenerateCharString(' ', alignTo - a.Name.Length), a.Description);
        }
        public class Argument
        {
            private Type _type;
            private bool _required;
            private bool _hasValue;
            private string _name;
            private string _description;
            private string _value;

            public Argument(Type type, bool required, bool hasValue, string name, string description)
            {
                // A required switch must take a value, because Parse judges Required only by
                // whether a non-empty value was read.
                if(required && !hasValue)
                    throw new Exception("Required = true and HasValue=false is an invalid argument");

            	_type = type;
		        _required = required;
                _hasValue = hasValue;
		        _name = name;
		        _description = description;
                _value = null;
            }
            public Type Type
            {
                get { return _type; }
            }
            public bool Required
            {
                get { return _required; }
            }
            public bool HasValue
            {
                get { return _hasValue; }
            }
            public string Name
            {
                get { return _name; }
            }
            public string Description
            {
                get { return _description; }
            }
            public string Value
            {
                get { return _value; }
            }
            /// <summary>
            /// Finds the first token that is a separator plus this name. If HasValue, the following
            /// token becomes Value even when it looks like a switch, or null when the name is the
            /// last token. Returns false only for a required argument whose value ends up null or
            /// empty.
            /// </summary>
            public bool Parse(string[] separators, string[] args, out bool exists)
            {
                exists = false;
                for(int i = 0; i < args.Length; i++)
                {
                    string arg = args[i];
                    if(!string.IsNullOrEmpty(arg))
                        if(Array.Exists<string>(separators, s => s[0] == arg[0]))
                            if(string.Compare(arg.Substring(1), _name, true) == 0)
                            {
                                if(_hasValue)
                                    _value = args.Length > i + 1 ? args[++i] : null;
                                exists = true;
                                break;
                            }
                }
                return (!_required || !string.IsNullOrEmpty(_value));
            }
        }
        public class ArgumentList : IEnumerable<Argument>
        {
            private List<Argument> _arguments;

            public ArgumentList()
            {
                _arguments = new List<Argument>();
            }            
            /// <summary>
            /// Case-insensitive linear search; null means the argument did not appear on the
            /// command line.
            /// </summary>
            public Argument Get(string name)
            { 
                foreach(Argument a in _arguments)
                    if(string.Compare(a.Name, name, true) == 0)
                        return a;
                return null;
            }
            public void Add(Argument argument)
            {
                _arguments.Add(argument);
            }

            #region IEnumerable Members

            public IEnumerator<Argument> GetEnumerator()
            {
                return _arguments.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _arguments.GetEnumerator();
            }

            #endregion
        }
    }
}
