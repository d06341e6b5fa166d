/*
 * Defines a protobuf-net message that pairs an optional nested RpData with a required uint block
 * id and a required 64-bit value. It also carries ten repeated lists of city, resource, buff,
 * capital, raid, boss, treasure, territory and super-resource messages. The lists are created with
 * the object and have no setters, so decoding appends into them and callers fill them with Add
 * rather than assignment. Unknown tags are kept in an extension object, so a decode and re-encode
 * preserves them.
 */
namespace proto_structs
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpMap")]
	public class RpMap : global::ProtoBuf.IExtensible
	{
		public RpMap() {}
		
		private RpData _rpData;
		/// <summary>
		/// Optional with DefaultValue(null): the field is left out of the output while it is null,
		/// and it stays null when input lacks tag 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public RpData rpData
		{
			get { return _rpData; }
			set { _rpData = value; }
		}
		private uint _blockId;
		/// <summary>
		/// Required, so the id is written even when it is 0. Being unsigned, it encodes as a varint
		/// up to uint.MaxValue with no sign handling.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"blockId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint blockId
		{
			get { return _blockId; }
			set { _blockId = value; }
		}
		/// <summary>
		/// Readonly and initialised here, so the property never returns null. Because there is no
		/// setter, protobuf-net adds each decoded tag-3 element to this list. Deserializing into an
		/// already populated instance therefore merges elements rather than replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MapCity> _mapCities = new global::System.Collections.Generic.List<MapCity>();
		/// <summary>
		/// No IsRequired flag is needed: a repeated field with an empty list writes nothing, and
		/// decoding it leaves the list empty.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"mapCities", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MapCity> mapCities
		{
			get { return _mapCities; }
		}
  
		private readonly global::System.Collections.Generic.List<MapResource> _mapResources = new global::System.Collections.Generic.List<MapResource>();
		[global::ProtoBuf.ProtoMember(4, Name=@"mapResources", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MapResource> mapResources
		{
			get { return _mapResources; }
		}
  
		private readonly global::System.Collections.Generic.List<MapBuff> _mapBuffs = new global::System.Collections.Generic.List<MapBuff>();
		[global::ProtoBuf.ProtoMember(5, Name=@"mapBuffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MapBuff> mapBuffs
		{
			get { return _mapBuffs; }
		}
  
		private readonly global::System.Collections.Generic.List<MapCityWarCapital> _mapCityWarCapitals = new global::System.Collections.Generic.List<MapCityWarCapital>();
		[global::ProtoBuf.ProtoMember(6, Name=@"mapCityWarCapitals", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MapCityWarCapital> mapCityWarCapitals
		{
			get { return _mapCityWarCapitals; }
		}
  
		private readonly global::System.Collections.Generic.List<RaidRecord> _recList = new global::System.Collections.Generic.List<RaidRecord>();
		/// <summary>
		/// Tags, not declaration order, decide which list each decoded element lands in, so this
		/// field keeps tag 7 regardless of where it is declared.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, Name=@"recList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<RaidRecord> recList
		{
			get { return _recList; }
		}
  
		private readonly global::System.Collections.Generic.List<MapBossSummonStrongHold> _mapBossSummonStrongHolds = new global::System.Collections.Generic.List<MapBossSummonStrongHold>();
		[global::ProtoBuf.ProtoMember(8, Name=@"mapBossSummonStrongHolds", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MapBossSummonStrongHold> mapBossSummonStrongHolds
		{
			get { return _mapBossSummonStrongHolds; }
		}
  
		private long _lastUpdatedAt;
		/// <summary>
		/// This required scalar sits among the repeated fields at tag 9. It is written even when 0,
		/// and a negative value takes ten bytes as a plain varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"lastUpdatedAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long lastUpdatedAt
		{
			get { return _lastUpdatedAt; }
			set { _lastUpdatedAt = value; }
		}
		private readonly global::System.Collections.Generic.List<MapTreasure> _mapTreasures = new global::System.Collections.Generic.List<MapTreasure>();
		/// <summary>
		/// Tags 10 to 13 continue after tag 9, so any new field must take an unused tag to stay
		/// readable against existing encodings.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, Name=@"mapTreasures", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MapTreasure> mapTreasures
		{
			get { return _mapTreasures; }
		}
  
		private readonly global::System.Collections.Generic.List<MapAllianceTerritory> _mapAllianceTerritories = new global::System.Collections.Generic.List<MapAllianceTerritory>();
		[global::ProtoBuf.ProtoMember(11, Name=@"mapAllianceTerritories", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MapAllianceTerritory> mapAllianceTerritories
		{
			get { return _mapAllianceTerritories; }
		}
  
		private readonly global::System.Collections.Generic.List<MapSuperResource> _mapSuperResources = new global::System.Collections.Generic.List<MapSuperResource>();
		[global::ProtoBuf.ProtoMember(12, Name=@"mapSuperResources", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MapSuperResource> mapSuperResources
		{
			get { return _mapSuperResources; }
		}
  
		private readonly global::System.Collections.Generic.List<MapBossPve> _mapBossPve = new global::System.Collections.Generic.List<MapBossPve>();
		[global::ProtoBuf.ProtoMember(13, Name=@"mapBossPve", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MapBossPve> mapBossPve
		{
			get { return _mapBossPve; }
		}

		/// <summary>
		/// Allocated lazily by Extensible.GetExtensionObject only when createIfMissing is true. It
		/// retains unknown fields so that re-encoding writes them back.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
	
}
