/*
 * Holds three values, a line position, a file path and a string, and exposes them unchanged
 * through read-write properties with no checks.
 */
using System;

namespace Configure_Fennovik_License_Server
{
    public class OptionsFile
    {
        private int _linepos;
        private String _optionsfile;
        private String _optionsstring;

        /// <summary>
        /// Starts at position 0 with empty strings rather than null.
        /// </summary>
        public OptionsFile()
        {
            _linepos = 0;
            _optionsfile = "";
            _optionsstring = "";
        }
        /// <summary>
        /// Stores the arguments as given; null strings are kept and later returned by the
        /// properties.
        /// </summary>
        public OptionsFile(int indexof,
                                String path2optionsfile ,
                                String optionstringinfile)
        {
            _linepos = indexof;
            _optionsfile = path2optionsfile;
            _optionsstring = optionstringinfile;
        }
        /// <summary>
        /// Any integer is accepted, including negatives.
        /// </summary>
        public int linepos
        {
            get
            {
                return _linepos;
            }
            set
            {
                _linepos = value;
            }
        }

        public String path2optionfile
        {
            get
            {
                return _optionsfile;
            }
            set
            {
                _optionsfile = value;
            }
        }

        public String optionsstring
        {
            get
            {
                return _optionsstring;
            }
            set
            {
                _optionsstring = value;
            }

        }


    }
}
