/*
 * Key/value pair kept in Unity-serialized fields and written by XmlSerializer as two attributes.
 * Both properties are virtual so that a subclass can change how a value is read, as Param does
 * with its Values fallback.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace Dalvovo.Configuration
{
    public class BaseParam
    {
        [SerializeField]
        protected string _key;
        [SerializeField]
        protected string _value;

        public BaseParam()
        {
        }

        public BaseParam(string key, string value)
        {
            // Assigns through the properties, so a subclass override also applies during
            // construction.
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Devuelve la clave del parámetro
        /// </summary>
        [XmlAttribute]
        public virtual string Key
        {
            get => _key;
            set => _key = value;
        }

        /// <summary>
        /// Devuelve el valor del parámetro
        /// </summary>
        [XmlAttribute]   
        public virtual string Value
        {
            get => _value;
            set => _value = value;
        }
    }
}
