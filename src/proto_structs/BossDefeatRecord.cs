/*
 * Holds one boss defeat result as a protobuf-net message: a boss id, a time value, a victory flag,
 * a rank id and a distributed flag. Every member is marked required, so each value is written on
 * serialization even when it holds a default such as 0 or false. The extension store keeps fields
 * this class does not declare, so they survive a read and rewrite.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    #region User Defined Struct

    [Serializable, ProtoContract(Name = "BossDefeatRecord")]
    public partial class BossDefeatRecord : IExtensible
    {
        #region Standard Class Members
        /// <summary>
        /// Backs IExtensible and stays null until protobuf-net or a caller asks for it with
        /// createIfMissing true.
        /// </summary>
        private IExtension extensionObject;

        public BossDefeatRecord()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Passing the field by ref lets the library create and store the extension object on
            // first demand; with createIfMissing false it can return null.
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion Standard Class Members

        #region User Member Field
        private string _allianceBossId;
        private long _defeatTime;
        private bool _victory;
        private string _rankId;
        private bool _distributedStatus;
        #endregion User Member Field

        #region User Member Property
        [ProtoMember(1, IsRequired = true, Name = "allianceBossId", DataFormat = DataFormat.Default)]
        public string allianceBossId
        {
            get { return _allianceBossId; }
            set { _allianceBossId = value; }
        }

        /// <summary>
        /// TwosComplement means a plain varint, not zigzag, so a negative defeatTime takes ten
        /// bytes on the wire.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "defeatTime", DataFormat = DataFormat.TwosComplement)]
        public long defeatTime
        {
            get { return _defeatTime; }
            set { _defeatTime = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = "victory", DataFormat = DataFormat.Default)]
        public bool victory
        {
            get { return _victory; }
            set { _victory = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = "rankId", DataFormat = DataFormat.Default)]
        public string rankId
        {
            get { return _rankId; }
            set { _rankId = value; }
        }

        [ProtoMember(5, IsRequired = true, Name = "distributedStatus", DataFormat = DataFormat.Default)]
        public bool distributedStatus
        {
            get { return _distributedStatus; }
            set { _distributedStatus = value; }
        }
        #endregion User Member Property
    }

    #endregion User Defined Struct
}
