/*
 * Holds a 26-character substitution table and maps a character from it back to the capital letter
 * at its index.
 */
using System;

namespace QuariTo.Licenses {
    public class Scrambler
    {
        private char[] vect = new char[26];

        public Scrambler() {
        }

        public void setVector(char[] vect) {
            for (int i = 0; i < 26; i++) {
                this.vect[i] = vect[i];
            }
        }

        /// <summary>
        /// Returns 'A' plus the first index that holds ch, so index 2 gives 'C'; if ch is absent,
        /// the loop ends at i = 26 and yields 'Z'.
        /// </summary>
        public char GetInverse(char ch) {
            char key = '*';
            char value = '*';

            int i = 0;
            do {
                key = Convert.ToChar(65 + i);
                value = this.vect[i++];
            } while (value != ch && i < 26);

            return key;
        }
    }
}
