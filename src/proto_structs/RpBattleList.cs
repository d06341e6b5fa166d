/*
 * Pairs an optional RpData message with a repeated list of Battle messages for protobuf-net.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpBattleList")]
    public class RpBattleList : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// The list is created at construction and has no setter, so it is never null. Reading
        /// appends each tag 2 Battle in order, and an empty list leaves tag 2 out of the output
        /// entirely.
        /// </summary>
        private readonly List<Battle> _battleList = new List<Battle>();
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

        [ProtoMember(2, Name="battleList", DataFormat=DataFormat.Default)]
        public List<Battle> battleList
        {
            get
            {
                return this._battleList;
            }
        }
    }
}
