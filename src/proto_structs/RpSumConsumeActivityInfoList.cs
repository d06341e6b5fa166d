/*
 * Wraps a list of SumConsumeActivityInfo records as the single repeated field of a protobuf-net
 * message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto_structs
{
    #region User Defined Struct

    [Serializable, ProtoContract(Name = "RpSumConsumeActivityInfoList")]
    public partial class RpSumConsumeActivityInfoList : IExtensible
    {
        #region Standard Class Members
        private IExtension extensionObject;

        public RpSumConsumeActivityInfoList()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion Standard Class Members

        #region User Member Field
        /// <summary>
        /// Created with the object and readonly, so the list is never null; an empty list writes
        /// nothing for field 1 and reads back as empty.
        /// </summary>
        private readonly List<proto_structs.SumConsumeActivityInfo> _sumConsumeActivityInfoList = new List<proto_structs.SumConsumeActivityInfo>();
        #endregion User Member Field

        #region User Member Property
        /// <summary>
        /// Each entry is a nested message under tag 1 and keeps its wire order.
        /// </summary>
        [ProtoMember(1, Name = "sumConsumeActivityInfoList", DataFormat = DataFormat.Default)]
        public List<proto_structs.SumConsumeActivityInfo> sumConsumeActivityInfoList
        {
            get { return _sumConsumeActivityInfoList; }
        }
        #endregion User Member Property
    }

    #endregion User Defined Struct
}
