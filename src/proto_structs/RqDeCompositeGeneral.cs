/*
 * Request message that lists general ids and fragment types as two independent repeated string
 * fields after the RqData header. Both lists are created with the object and have no setter.
 * Callers fill them in place before sending, and protobuf-net fills them in place on reading.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqDeCompositeGeneral")]
    public class RqDeCompositeGeneral : object, IExtensible
    {
        private RqData _rqData;
        private IExtension extensionObject;
        private readonly List<string> _generalIds = new List<string>();
        private readonly List<string> _fragmentTypes = new List<string>();

        public RqDeCompositeGeneral() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Each id is its own tag-2 entry, and duplicates are kept as sent.
        /// </summary>
        [ProtoMember(2, Name = @"generalIds", DataFormat = DataFormat.Default)]
        public List<string> generalIds => _generalIds;

        [ProtoMember(3, Name = @"fragmentTypes", DataFormat = DataFormat.Default)]
        public List<string> fragmentTypes => _fragmentTypes;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
