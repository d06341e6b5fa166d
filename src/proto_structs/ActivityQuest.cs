/*
 * Protocol-buffer message for one quest's progress: a string id, a current and a maximum count,
 * and a ClaimButtonStatus, mapped by protobuf-net through the attributes on each property. The
 * properties only store what they are given, and curProcess and maxProcess are not compared
 * anywhere here.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="ActivityQuest")]
    public class ActivityQuest : IExtensible
    {
        /// <summary>
        /// Starts as an empty string to match the DefaultValue on field 1. A quest built in code,
        /// or read from a stream without that field, therefore yields "" rather than null.
        /// </summary>
        private string _questId = "";
        private uint _curProcess;
        private uint _maxProcess;
        private ClaimButtonStatus _claimState;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="questId", DataFormat=DataFormat.Default)]
        public string questId
        {
            get
            {
                return this._questId;
            }
            set
            {
                this._questId = value;
            }
        }

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="curProcess", DataFormat=DataFormat.TwosComplement)]
        public uint curProcess
        {
            get
            {
                return this._curProcess;
            }
            set
            {
                this._curProcess = value;
            }
        }

        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="maxProcess", DataFormat=DataFormat.TwosComplement)]
        public uint maxProcess
        {
            get
            {
                return this._maxProcess;
            }
            set
            {
                this._maxProcess = value;
            }
        }

        /// <summary>
        /// Unlike the numeric fields, this enum carries no DefaultValue. When field 4 is missing it
        /// keeps the zero value of ClaimButtonStatus that it had at construction.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="claimState", DataFormat=DataFormat.TwosComplement)]
        public ClaimButtonStatus claimState
        {
            get
            {
                return this._claimState;
            }
            set
            {
                this._claimState = value;
            }
        }
    }
}
