/*
 * Holds one named application entry: a name, an Inline or Reference kind and a byte payload, set
 * once in the constructor and then only read.
 */
using System;

namespace QuariTo.Updates {
    [Serializable]
    public class Application {
        public enum ApplicationTypeEnum {
            Inline = 0,
            Reference = 1
        }

        private string _name;
        private ApplicationTypeEnum _type;

        private byte[] _data;

        public Application(
            string name,
            ApplicationTypeEnum type,
            byte[] data
        ) {
            _name = name;
            _type = type;
            _data = data;
        }

        public String Name {
            get {
                return _name;
            }
        }

        public ApplicationTypeEnum Type {
            get {
                return _type;
            }
        }

        /// <summary>
        /// Returns the same array the constructor received, so changes made through either
        /// reference show in both.
        /// </summary>
        public byte[] Data {
            get {
                return _data;
            }
        }
    }
}
