/*
 * Decimal value with an optional unit and validity rules, used as the bounds of size conditions.
 * Setting the value through Value or SetValue checks it against AllowDecimals and AllowNegative
 * and stores the result in IsValid. The unit is kept as an enum type name plus a numeric value so
 * XmlSerializer can store it, and the Unit getter rebuilds the enum lazily. The implicit decimal
 * conversion multiplies by the unit, so bounds in different units compare correctly.
 */
using System;
using System.Reflection;
using PRILEVEX.Logging;

namespace PRILEVEX.Conditions.Types
{
    [Serializable]
    public class Number
    {
        /// <summary>
        /// Enum types named in UnitType are created from this assembly.
        /// </summary>
        private static readonly string assemblyName = 
            Assembly.GetExecutingAssembly().GetName().Name;
        protected decimal value;
        protected string stringValue;

        public string UnitType;
        public long UnitValue;
        
        public decimal Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Validate();
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        private Enum unit;
        [System.Xml.Serialization.XmlIgnore]
        public Enum Unit
        {
            get
            {
                if (unit == null)
                {
                    // Rebuilds the enum after deserialization: a default instance of the type
                    // named in UnitType, e.g. FileSizeUnit, is created from this assembly, then
                    // converted to the member with value UnitValue, so 1048576 gives MB.
                    unit = (Enum)Activator.CreateInstance(assemblyName, UnitType).Unwrap();
                    unit = (Enum)Enum.ToObject(unit.GetType(), UnitValue);
                }
                
                return unit;
            }
            set
            {
                // Null is ignored, so a SetValue call without a unit keeps the previous unit.
                if (value != null)
                {
                    Type _unitType = value.GetType();
                    UnitType = _unitType.FullName;
                    // ToString("d") gives the numeric text, e.g. "1024" for KB, which is stored as
                    // UnitValue.
                    UnitValue = int.Parse(value.ToString("d"));
                    unit = value;
                }
            }
        }

        public bool HasUnit { get; set; }
        public bool AllowNegative { get; set; }
        public bool AllowDecimals { get; set; }
        public bool IsValid { get; set; }

        #region constructors
        public Number()
        {
        }

        public Number(decimal value, bool allowNegative = true, bool allowDecimals = true, Enum unit = null) : this(allowNegative, allowDecimals, unit)
        {
            // This assigns the field directly, so Validate does not run and IsValid stays false.
            this.value = value;
        }

        public Number(string value, bool allowNegative = true, bool allowDecimals = true, Enum unit = null) : this(allowNegative, allowDecimals, unit)
        {
            SetValue(value);
        }

        public Number(bool allowNegative = true, bool allowDecimals = true, Enum unit = null)
        {
            AllowNegative = allowNegative;
            AllowDecimals = allowDecimals;
            HasUnit = unit != null;
            Unit = unit;
            IsValid = false;
        }
        #endregion constructors

        public decimal GetValue()
        {
            return value;
        }

        public decimal GetValueWithoutUnit()
        {
            if (!HasUnit)
            {
                return value;
            }

            // Convert.ToDecimal reads the enum's numeric value: 2.5 with MB gives 2621440.
            return value * Convert.ToDecimal(Unit);
        }

        public bool SetValue(string newValue, Enum newUnit = null)
        {
            IsValid = true;
            // On a parse failure TryParse leaves value at 0, and the unit is left unchanged.
            if (!decimal.TryParse(newValue, out value))
            {
                IsValid = false;
                return IsValid;
            }

            Unit = newUnit;
            Validate();
            return IsValid;
        }

        void Validate()
        {
            // The whole-number check truncates through int: 2.5 becomes 2, which differs, so 2.5
            // is invalid when AllowDecimals is false; -1 fails when AllowNegative is false.
            IsValid = (AllowDecimals || value == (decimal)(int)value) &&
                (AllowNegative || value >= 0);
        }

        public static implicit operator decimal(Number number)
        {
            return number.GetValueWithoutUnit();
        }
    }
}
