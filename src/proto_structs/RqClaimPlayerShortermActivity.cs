/*
 * Request message that claims an entry of a short-term activity by string id and integer position.
 * All three members are required, so protobuf-net writes each one even when pos is 0 or the id is
 * empty.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqClaimPlayerShortermActivity")]
    public class RqClaimPlayerShortermActivity : object, IExtensible
    {
        private RqData _rqData;
        private string _id;
        private int _pos;
        private IExtension extensionObject;

        public RqClaimPlayerShortermActivity() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }


        /// <summary>
        /// pos is a signed int sent as a plain varint, so a negative value takes the full ten-byte
        /// width on the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
