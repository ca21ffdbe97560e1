/*
 * Holds a whole-number recording duration that is stored as a named XML element and defaults to
 * 30. It is built either empty, taking the default, or from a parent element. In that case Parse
 * reads the named child and clamps it to the 0..100 range through FixValue. ToXml writes the value
 * back under the same element name, so a saved value reads back as itself.
 */
using System;
using System.Xml.Linq;

namespace LantedorPlugin.Models {
    public class RecordTime {
        /// <summary>
        /// These static fields are public and mutable, so changing them at run time changes the
        /// default and the clamp range for every instance.
        /// </summary>
        public static int DEFAULT_RECORD_TIME = 30;
        public static int MIN_RECORD_TIME = 0;
        public static int MAX_RECORD_TIME = 100;

        private int _value;

        public RecordTime(string elementName) {
            if (string.IsNullOrEmpty(elementName)) {
                throw new ArgumentException("elementName");
            }
            ElementName = elementName;
            Value = DEFAULT_RECORD_TIME;
        }

        /// <summary>
        /// If the child element is missing or its text is not numeric, the default is kept; numeric
        /// text is clamped, so "150" gives 100 and "-5" gives 0.
        /// </summary>
        public RecordTime(XElement parentElement, string elementName) {
            if (parentElement == null) {
                throw new ArgumentNullException("parentElement");
            }
            if (string.IsNullOrEmpty(elementName)) {
                throw new ArgumentException("elementName");
            }
            ElementName = elementName;
            Value = Parse(parentElement);
        }

        public string ElementName { get; private set; }

        public int Value {
            get { return _value; }
            set {
                if (Validate(value)) {
                    _value = value;
                }
            }
        }

        /// <summary>
        /// A null or empty string counts as valid, but non-numeric text throws ArgumentException
        /// instead of returning false, so callers must catch it.
        /// </summary>
        public static bool Validate(string value) {
            if (string.IsNullOrEmpty(value)) {
                return true;
            }
            int intValue;
            if (!int.TryParse(value, out intValue)) {
                throw new ArgumentException("Record time must be numeric.");
            }
            return Validate(intValue);
        }

        public static bool Validate(int value) {
            return true;
        }

        /// <summary>
        /// Writes Value as the element's text, which is the form Parse reads back.
        /// </summary>
        public XElement ToXml() {
            return new XElement(ElementName, Value);
        }

        public override string ToString() {
            return Value.ToString();
        }

        private int Parse(XElement parentElement) {
            int rtVal = DEFAULT_RECORD_TIME;
            XElement recordTimeXml = parentElement.Element(ElementName);
            if (recordTimeXml != null) {
                int value = DEFAULT_RECORD_TIME;
                if (int.TryParse(recordTimeXml.Value, out value)) {
                    rtVal = FixValue(value);
                }
            }
            return rtVal;
        }

        /// <summary>
        /// One of the three branches always overwrites the initial default, so the result always
        /// lies within MIN_RECORD_TIME..MAX_RECORD_TIME inclusive.
        /// </summary>
        private static int FixValue(int originalValue) {
            int rtVal = DEFAULT_RECORD_TIME;
            if (originalValue < MIN_RECORD_TIME) {
                rtVal = MIN_RECORD_TIME;
            } else if (originalValue > MAX_RECORD_TIME) {
                rtVal = MAX_RECORD_TIME;
            } else {
                rtVal = originalValue;
            }
            return rtVal;
        }
    }
}
