/*
 * Builds a claim request as a protobuf-net message with an rqData header, an id and a position,
 * all three marked required.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    #region User Defined Struct

    [Serializable, ProtoContract(Name = "RqClaimSumConsume")]
    public partial class RqClaimSumConsume : IExtensible
    {
        #region Standard Class Members
        private IExtension extensionObject;

        public RqClaimSumConsume()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion Standard Class Members

        #region User Member Field
        /// <summary>
        /// Starts null. Unlike the optional rpData in the reply types, this field is required and
        /// has no DefaultValue attribute.
        /// </summary>
        private RqData _rqData = null;
        private string _id;
        private uint _pos;
        #endregion User Member Field

        #region User Member Property
        [ProtoMember(1, IsRequired = true, Name = "rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// id goes under tag 2 as a length-prefixed UTF-8 string.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "id", DataFormat = DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// pos is unsigned and required, so a pos of 0 is still sent on the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = "pos", DataFormat = DataFormat.TwosComplement)]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        #endregion User Member Property
    }

    #endregion User Defined Struct
}
