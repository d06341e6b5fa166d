/*
 * Pairs a boss id with a defeat count as a small protobuf-net message; both fields are required,
 * so the count is written even when it is 0.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    #region User Defined Struct

    [Serializable, ProtoContract(Name = "BossSummonLockInfo")]
    public partial class BossSummonLockInfo : IExtensible
    {
        #region Standard Class Members
        private IExtension extensionObject;

        public BossSummonLockInfo()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion Standard Class Members

        #region User Member Field
        private string _allianceBossId;
        private uint _defeatTimes;
        #endregion User Member Field

        #region User Member Property
        [ProtoMember(1, IsRequired = true, Name = "allianceBossId", DataFormat = DataFormat.Default)]
        public string allianceBossId
        {
            get { return _allianceBossId; }
            set { _allianceBossId = value; }
        }

        /// <summary>
        /// uint keeps the count non-negative, and as a varint small counts are compact: for
        /// example, 5 encodes as the single value byte 0x05.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "defeatTimes", DataFormat = DataFormat.TwosComplement)]
        public uint defeatTimes
        {
            get { return _defeatTimes; }
            set { _defeatTimes = value; }
        }
        #endregion User Member Property
    }

    #endregion User Defined Struct
}
