/*
 * Protobuf-net message holding an optional RpData (tag 1), an unsigned score, a repeated string
 * list claimed (tag 3), a signed updatedAt and a repeated ActivityQuest list (tag 5). Both lists
 * are readonly and getter-only, so they are filled in place and are never null.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpActivityQuests")]
    public class RpActivityQuests : IExtensible
    {
        private RpData _rpData;
        private uint _score;
        private readonly List<string> _claimed = new List<string>();
        private long _updatedAt;
        private readonly List<ActivityQuest> _quests = new List<ActivityQuest>();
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

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="score", DataFormat=DataFormat.TwosComplement)]
        public uint score
        {
            get
            {
                return this._score;
            }
            set
            {
                this._score = value;
            }
        }

        /// <summary>
        /// Each string in claimed is a separate tag-3 entry. Duplicates are kept as they arrive,
        /// and an empty list writes nothing.
        /// </summary>
        [ProtoMember(3, Name="claimed", DataFormat=DataFormat.Default)]
        public List<string> claimed
        {
            get
            {
                return this._claimed;
            }
        }

        /// <summary>
        /// This is a signed long with TwosComplement, so a negative updatedAt encodes as a ten-byte
        /// varint. A value of 0 is the default and is skipped.
        /// </summary>
        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="updatedAt", DataFormat=DataFormat.TwosComplement)]
        public long updatedAt
        {
            get
            {
                return this._updatedAt;
            }
            set
            {
                this._updatedAt = value;
            }
        }

        /// <summary>
        /// Quests are appended in wire order. No setter exists, so replace the contents with Clear
        /// and Add.
        /// </summary>
        [ProtoMember(5, Name="quests", DataFormat=DataFormat.Default)]
        public List<ActivityQuest> quests
        {
            get
            {
                return this._quests;
            }
        }
    }
}
