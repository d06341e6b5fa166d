/*
 * Returns an alliance's summoned boss strongholds as a protobuf-net message: an optional rpData
 * header, alliance id, name and tag, a boss id, a list of BossSummonStrongHold entries, a creation
 * time value and a rank id. Apart from rpData and the repeated list, every field is required and
 * always written. The list is owned by the object and grows as the reader adds each nested entry.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto_structs
{
    #region User Defined Struct

    [Serializable, ProtoContract(Name = "RpBossSummonStrongHoldList")]
    public partial class RpBossSummonStrongHoldList : IExtensible
    {
        #region Standard Class Members
        private IExtension extensionObject;

        public RpBossSummonStrongHoldList()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion Standard Class Members

        #region User Member Field
        private RpData _rpData = null;
        private string _allianceId;
        private string _allianceName;
        private string _allianceTag;
        private string _allianceBossId;
        private readonly List<proto_structs.BossSummonStrongHold> _strongHoldList = new List<proto_structs.BossSummonStrongHold>();
        /// <summary>
        /// Explicitly starts at 0, the value a long field would have anyway; because it is
        /// required, createAt is still written when it is 0.
        /// </summary>
        private long _createAt = default(long);
        private string _rankId;
        #endregion User Member Field

        #region User Member Property
        /// <summary>
        /// Optional with a null default, so the header is left out unless set, and a reply without
        /// field 1 leaves rpData null.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "rpData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = "allianceId", DataFormat = DataFormat.Default)]
        public string allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = "allianceName", DataFormat = DataFormat.Default)]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = "allianceTag", DataFormat = DataFormat.Default)]
        public string allianceTag
        {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }

        [ProtoMember(5, IsRequired = true, Name = "allianceBossId", DataFormat = DataFormat.Default)]
        public string allianceBossId
        {
            get { return _allianceBossId; }
            set { _allianceBossId = value; }
        }

        /// <summary>
        /// Each BossSummonStrongHold is a nested message under tag 6, and entries are appended in
        /// wire order, so index 0 is the first one read. The list has no setter, so use Clear and
        /// Add to change it.
        /// </summary>
        [ProtoMember(6, Name = "strongHoldList", DataFormat = DataFormat.Default)]
        public List<proto_structs.BossSummonStrongHold> strongHoldList
        {
            get { return _strongHoldList; }
        }

        [ProtoMember(7, IsRequired = true, Name = "createAt", DataFormat = DataFormat.TwosComplement)]
        public long createAt
        {
            get { return _createAt; }
            set { _createAt = value; }
        }

        [ProtoMember(8, IsRequired = true, Name = "rankId", DataFormat = DataFormat.Default)]
        public string rankId
        {
            get { return _rankId; }
            set { _rankId = value; }
        }
        #endregion User Member Property
    }

    #endregion User Defined Struct
}
