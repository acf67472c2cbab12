/*
 * Carries the added word, set once at construction and read-only afterwards.
 */
using System;

namespace FenvoRix.Foundation.WpfUI
{
    public class WordAddedEventArgs : EventArgs
    {
        public WordAddedEventArgs(string wordAdded)
        {
            WordAdded = wordAdded;
        }

        public string WordAdded { get; private set; }
    }
}
