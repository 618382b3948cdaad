using System;
using UnityEngine;
using System.Xml.Serialization;

namespace Dalvovo.Configuration
{
    /// <summary>
    /// Clase parámetro con información necesaria relativa a los parámetros de configuración para ser interpretada en la codificación al leer el formato .xml
    /// </summary>
    [Serializable]
    public class Param : BaseParam
    {
        public enum ParamAccesibleType
        {
            PUBLIC,
            PRIVATE
        }

        [SerializeField] 
        protected string[] _values;

        /// <summary>
        /// Defaults to PRIVATE unless a constructor or caller sets it.
        /// </summary>
        [SerializeField] 
        public ParamAccesibleType ParamAccesible { get; set; } = ParamAccesibleType.PRIVATE;
        

        public Param()
        {
        }

        public Param(string key, string value) : base(key, value)
        {
        }

        /// <summary>
        /// Leaves the single value unset, so Value returns Values[0].
        /// </summary>
        public Param(string key, string[] values)
        {
            Key = key;
            Values = values;
        }
        
        public Param(string key, string value, string[] values) : base(key, value)
        {
            Values = values;
        }
        
        public Param(string key, string value, ParamAccesibleType paramAccesibleType) : base(key, value)
        {
            ParamAccesible = paramAccesibleType;
        }

        /// <summary>
        /// Propiedad que devuelve un solo valor
        /// </summary>
        [XmlAttribute]
        public override string Value
        {
            // A non-empty single value wins, then the first <value> entry, otherwise null.
            // Example: Value "" with values ["a","b"] returns "a".
            get
            {
                if (!string.IsNullOrEmpty(_value))
                {
                    return _value;
                }

                if (Values != null && Values.Length > 0)
                {
                    return Values[0];
                }

                return null;
            }
            // Stores the value as given. An empty string stored here still falls back to Values on
            // read.
            set => _value = value;
        }


        /// <summary>
        /// Array con los valores del parámetro
        /// </summary>
        [XmlElement("value")]
        public string[] Values
        {
            get => _values;

            set => _values = value;
        }
    }
}
