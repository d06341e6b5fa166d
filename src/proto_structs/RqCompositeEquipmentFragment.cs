/*
 * Request message asking to combine equipment fragments of a given type, with count giving how
 * many. Tags 1 to 3 are all required, so a count of 0 is still serialized rather than left out.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqCompositeEquipmentFragment")]
    public class RqCompositeEquipmentFragment : object, IExtensible
    {
        private RqData _rqData;
        private string _type;
        private uint _count;
        private IExtension extensionObject;

        public RqCompositeEquipmentFragment() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.Default)]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// count is unsigned and varint-encoded; a value such as 300 takes two bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public uint count
        {
            get { return _count; }
            set { _count = value; }
        }
        /// <summary>
        /// Keeps fields this class doesn't declare, so re-serializing doesn't drop them.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
