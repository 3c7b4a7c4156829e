/*
 * Saves a list of MeasurementParameters to a file with BinaryFormatter and reads it back. Reading
 * installs MeasurementBinder, which resolves each type the stream names and accepts only the list,
 * its element type, the element array and nullable double. Any other type stops the read with a
 * SerializationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Gloss_Global
{
    public class SerializationClass
    {
        /// <summary>
        /// An existing file is emptied first, so no bytes of an older, longer list remain.
        /// </summary>
        public static void SerializationData(List<MeasurementParameters> lst, string fileName)
        {
            BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (FileStream fs = System.IO.File.Create(fileName))
            {
                formatter.Serialize(fs, lst);
            }
        }
        public static List<MeasurementParameters> DeserializeData(string fileName)
        {
            BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            formatter.Binder = new MeasurementBinder();
            using (FileStream fs = File.OpenRead(fileName))
            {
                return formatter.Deserialize(fs) as List<MeasurementParameters>;
            }
        }

        //只允许反序列化测量数据列表所需的类型
        private sealed class MeasurementBinder : SerializationBinder
        {
            /// <summary>
            /// List&lt;T&gt; keeps its items in an internal array field, which is why the array
            /// type must be allowed next to the list.
            /// </summary>
            private static readonly Type[] allowedTypes = new Type[]
            {
                typeof(List<MeasurementParameters>),
                typeof(MeasurementParameters),
                typeof(MeasurementParameters[]),
                typeof(double?)
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError set to false, an unresolvable name gives null and falls
                // through to the throw, so an unknown type and a disallowed one fail the same way.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && Array.IndexOf(allowedTypes, type) >= 0)
                    return type;
                throw new SerializationException("不允许的类型: " + typeName);
            }
        }
    }
}
