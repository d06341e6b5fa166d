/*
 * Pairs an RpData with two signed mission numbers, currentMission at tag 2 and lastClaimedMission
 * at tag 3. Both default to 0. A 0 is never written, and an absent field reads back as 0, so the
 * two cases look the same to a reader.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpMissionInfo")]
    public class RpMissionInfo : IExtensible
    {
        private RpData _rpData;
        private int _currentMission;
        private int _lastClaimedMission;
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

        /// <summary>
        /// TwosComplement writes the int as a plain varint. A value of 1 takes one byte, but -1
        /// takes ten, because negatives are sign-extended to 64 bits.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="currentMission", DataFormat=DataFormat.TwosComplement)]
        public int currentMission
        {
            get
            {
                return this._currentMission;
            }
            set
            {
                this._currentMission = value;
            }
        }

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="lastClaimedMission", DataFormat=DataFormat.TwosComplement)]
        public int lastClaimedMission
        {
            get
            {
                return this._lastClaimedMission;
            }
            set
            {
                this._lastClaimedMission = value;
            }
        }
    }
}
