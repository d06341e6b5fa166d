/*
 * Protobuf-net message with nine fields: an RpData block, the allianceBossId and rankId strings,
 * the unsigned allianceBossHP and createAt, two uint summon counters, a signed nextRefreshTime and
 * a repeated list of BossSummonLockInfo. Strings start as "" and numbers as zero, matching their
 * DefaultValue attributes. Any member left at its initial value is therefore not written, and an
 * absent field decodes back to that same value. The lock info list is allocated once and filled in
 * place.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpBossSummonIndexPage")]
    public class RpBossSummonIndexPage : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// An empty id cannot be told apart from a missing one after a round trip, because both
        /// serialize to nothing.
        /// </summary>
        private string _allianceBossId = "";
        /// <summary>
        /// Unsigned 64-bit varint; values up to ulong.MaxValue take at most ten bytes.
        /// </summary>
        private ulong _allianceBossHP;
        private string _rankId = "";
        private ulong _createAt;
        private uint _goldSummonTimes;
        private uint _allianceGoldSummonTimes;
        private long _nextRefreshTime;
        private readonly List<BossSummonLockInfo> _bossSummonLockInfoList = new List<BossSummonLockInfo>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue((string) null), ProtoMember(1, IsRequired=false, Name="rpData", DataFormat=DataFormat.Default)]
        public RpData rpData
        {
            get
            {
                return this._rpData;
            }
            set
            {
                this._rpData = value;
            }
        }

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="allianceBossId", DataFormat=DataFormat.Default)]
        public string allianceBossId
        {
            get
            {
                return this._allianceBossId;
            }
            set
            {
                this._allianceBossId = value;
            }
        }

        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="allianceBossHP", DataFormat=DataFormat.TwosComplement)]
        public ulong allianceBossHP
        {
            get
            {
                return this._allianceBossHP;
            }
            set
            {
                this._allianceBossHP = value;
            }
        }

        [DefaultValue(""), ProtoMember(4, IsRequired=false, Name="rankId", DataFormat=DataFormat.Default)]
        public string rankId
        {
            get
            {
                return this._rankId;
            }
            set
            {
                this._rankId = value;
            }
        }

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="createAt", DataFormat=DataFormat.TwosComplement)]
        public ulong createAt
        {
            get
            {
                return this._createAt;
            }
            set
            {
                this._createAt = value;
            }
        }

        /// <summary>
        /// goldSummonTimes and allianceGoldSummonTimes are separate fields 6 and 7. Renumbering
        /// either one would break payloads written with the current layout.
        /// </summary>
        [DefaultValue(0L), ProtoMember(6, IsRequired=false, Name="goldSummonTimes", DataFormat=DataFormat.TwosComplement)]
        public uint goldSummonTimes
        {
            get
            {
                return this._goldSummonTimes;
            }
            set
            {
                this._goldSummonTimes = value;
            }
        }

        [DefaultValue(0L), ProtoMember(7, IsRequired=false, Name="allianceGoldSummonTimes", DataFormat=DataFormat.TwosComplement)]
        public uint allianceGoldSummonTimes
        {
            get
            {
                return this._allianceGoldSummonTimes;
            }
            set
            {
                this._allianceGoldSummonTimes = value;
            }
        }

        /// <summary>
        /// Signed, unlike createAt, which is ulong. Both use plain varints, so a negative
        /// nextRefreshTime costs ten bytes.
        /// </summary>
        [DefaultValue(0L), ProtoMember(8, IsRequired=false, Name="nextRefreshTime", DataFormat=DataFormat.TwosComplement)]
        public long nextRefreshTime
        {
            get
            {
                return this._nextRefreshTime;
            }
            set
            {
                this._nextRefreshTime = value;
            }
        }

        /// <summary>
        /// Field 9 is repeated, and each BossSummonLockInfo read from the wire is added to this
        /// list in arrival order.
        /// </summary>
        [ProtoMember(9, Name="bossSummonLockInfoList", DataFormat=DataFormat.Default)]
        public List<BossSummonLockInfo> bossSummonLockInfoList
        {
            get
            {
                return this._bossSummonLockInfoList;
            }
        }
    }
}
