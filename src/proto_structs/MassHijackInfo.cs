/*
 * Pairs one player id with food, silver and wood amounts, forming an entry of
 * BattleReportContent's massHijackInfos list. All four members are required, so each is written on
 * every serialization, even when an amount is zero.
 */
namespace proto_structs {
    [System.Serializable]
    [ProtoBuf.ProtoContractAttribute(Name = @"MassHijackInfo")]
    public class MassHijackInfo : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Has no initializer, so it stays null until set or read from the wire.
        /// </summary>
        private string _playerId;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"playerId", DataFormat = ProtoBuf.DataFormat.Default)]
        public string playerId { get { return _playerId; } set { _playerId = value; } }

        /// <summary>
        /// The ulong amounts are sent as varints, so small values take few bytes.
        /// </summary>
        private ulong _food;
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"food", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public ulong food { get { return _food; } set { _food = value; } }

        private ulong _silver;
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"silver", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public ulong silver { get { return _silver; } set { _silver = value; } }

        private ulong _wood;
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name = @"wood", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public ulong wood { get { return _wood; } set { _wood = value; } }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
