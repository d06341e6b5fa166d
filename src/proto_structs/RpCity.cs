/*
 * Holds one city's record as a protobuf-net message contract: its identity, owner, map position,
 * three resource totals, defence state, a list of satellite cities and an optional nested RpData.
 * Each public property wraps a private backing field, and its ProtoMember tag fixes the field
 * number on the wire. Tags 2 to 12 and 14 are marked required. Tags 1, 15, 16 and 17 are optional
 * with declared defaults, and tag 13 is a repeated list. Fields read from the wire that match no
 * tag are kept through the IExtensible extension object.
 */
namespace proto_structs
{
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpCity")]
    public class RpCity : global::ProtoBuf.IExtensible
    {
        
        private ulong _food;
        private ulong _silver;
        private ulong _wood;
        private string _defenseTeamId;
        private long _defenseUntil;
        /// <summary>
        /// Created once and readonly, and the satelliteCities property has no setter, so
        /// protobuf-net fills this list by adding items when it reads. A new instance starts with
        /// an empty list, never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SatelliteCity> _satelliteCities = new global::System.Collections.Generic.List<SatelliteCity>();
        private CityStatusType _cityStatus;
        private long _recoverAt;
        private long _maxCityDefenceVal;
        private RpData _rpData;
        private string _id;
        private string _playerId;
        private string _name;
        private uint _x;
        private uint _y;
        private uint _blockId;
        private long _curCityDefenceVal;
        /// <summary>
        /// Starts null and is only created when GetExtensionObject is called with createIfMissing
        /// set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Optional tag 1 with a null default, so a null rpData is left out when written and stays
        /// null when the field is absent on read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name=@"rpData", DataFormat=global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired=true, Name=@"id", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired=true, Name=@"playerId", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string playerId
        {
            get { return _playerId; }
            set { _playerId = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired=true, Name=@"name", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// TwosComplement writes the value as a plain varint rather than zigzag. For example, x =
        /// 300 encodes as the two bytes 0xAC 0x02. The same encoding applies to y, blockId and the
        /// three resource fields.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired=true, Name=@"x", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public uint x
        {
            get { return _x; }
            set { _x = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired=true, Name=@"y", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public uint y
        {
            get { return _y; }
            set { _y = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired=true, Name=@"blockId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public uint blockId
        {
            get { return _blockId; }
            set { _blockId = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired=true, Name=@"food", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong food
        {
            get { return _food; }
            set { _food = value; }
        }
        [global::ProtoBuf.ProtoMember(9, IsRequired=true, Name=@"silver", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong silver
        {
            get { return _silver; }
            set { _silver = value; }
        }
        [global::ProtoBuf.ProtoMember(10, IsRequired=true, Name=@"wood", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong wood
        {
            get { return _wood; }
            set { _wood = value; }
        }
        [global::ProtoBuf.ProtoMember(11, IsRequired=true, Name=@"defenseTeamId", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string defenseTeamId
        {
            get { return _defenseTeamId; }
            set { _defenseTeamId = value; }
        }
        /// <summary>
        /// As a TwosComplement long, a negative defenseUntil would be written as a ten-byte varint,
        /// while small positive values stay short.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired=true, Name=@"defenseUntil", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public long defenseUntil
        {
            get { return _defenseUntil; }
            set { _defenseUntil = value; }
        }
        /// <summary>
        /// Has no IsRequired because it is a repeated field. An empty list writes no entries at
        /// all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, Name=@"satelliteCities", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SatelliteCity> satelliteCities
        {
            get { return _satelliteCities; }
        }
    
        /// <summary>
        /// The enum is written as its underlying integer value using varint encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired=true, Name=@"cityStatus", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public CityStatusType cityStatus
        {
            get { return _cityStatus; }
            set { _cityStatus = value; }
        }
        /// <summary>
        /// With a default of 0, a recoverAt of 0 is not written, and an absent field reads back as
        /// 0, so the two cases cannot be told apart. maxCityDefenceVal and curCityDefenceVal below
        /// behave the same way.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, IsRequired=false, Name=@"recoverAt", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long recoverAt
        {
            get { return _recoverAt; }
            set { _recoverAt = value; }
        }
        [global::ProtoBuf.ProtoMember(16, IsRequired=false, Name=@"maxCityDefenceVal", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long maxCityDefenceVal
        {
            get { return _maxCityDefenceVal; }
            set { _maxCityDefenceVal = value; }
        }
        [global::ProtoBuf.ProtoMember(17, IsRequired=false, Name=@"curCityDefenceVal", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long curCityDefenceVal
        {
            get { return _curCityDefenceVal; }
            set { _curCityDefenceVal = value; }
        }
        #region IExtensible
        /// <summary>
        /// Explicit interface implementation that passes the field by ref, so the library helper
        /// can create the extension object lazily and store it back into extensionObject.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
    
}
