/*
 * Groups per-unit UnitStatics entries for the two sides of a battle, and is the nested message
 * carried in BattleResultInfo.battleStatics.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="BattleStatics")]
    public class BattleStatics : IExtensible
    {
        /// <summary>
        /// The lists are readonly and have no setter, so they are never null. protobuf-net fills
        /// them by adding each tag 1 or tag 2 element in order.
        /// </summary>
        private readonly List<UnitStatics> _attacker = new List<UnitStatics>();
        private readonly List<UnitStatics> _defender = new List<UnitStatics>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name="attacker", DataFormat=DataFormat.Default)]
        public List<UnitStatics> attacker
        {
            get
            {
                return this._attacker;
            }
        }

        [ProtoMember(2, Name="defender", DataFormat=DataFormat.Default)]
        public List<UnitStatics> defender
        {
            get
            {
                return this._defender;
            }
        }
    }
}
