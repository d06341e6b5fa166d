/*
 * Request message that creates an alliance from three strings, flag, name and tag, behind the
 * usual RqData header. All four members are required, and the strings are written as
 * length-prefixed UTF-8 bytes.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqCreateAlliance")]
    public class RqCreateAlliance : object, IExtensible
    {
        private RqData _rqData;
        private string _flag;
        private string _name;
        private string _tag;
        private IExtension extensionObject;

        public RqCreateAlliance() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Tags 2 to 4 follow the order flag, name, tag. Only these numbers matter on the wire; the
        /// order of the properties in the class does not.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"flag", DataFormat = DataFormat.Default)]
        public string flag
        {
            get { return _flag; }
            set { _flag = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"tag", DataFormat = DataFormat.Default)]
        public string tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        /// <summary>
        /// Unknown fields are buffered here instead of being discarded.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
