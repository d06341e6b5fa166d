/*
 * Bundles a login snapshot into one protobuf-net message: the server time, the next refresh time,
 * lists of MarchJob and BuildingJob entries, and an optional RpData block. The two lists are
 * created with the object and filled by the deserializer. Any tags the class does not declare are
 * kept in the extension object.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RpLoginData")]
    public class RpLoginData : IExtensible
    {
        private proto_structs.RpData _rpData;
        private ulong _serverTime;
        private ulong _nextRefreshTime;
        /// <summary>
        /// Both job lists are readonly and never null, so callers can iterate them without a check;
        /// merging a second message into the same instance appends to what the lists already hold.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto_structs.MarchJob> _marchJobs = new global::System.Collections.Generic.List<proto_structs.MarchJob>();
        private readonly global::System.Collections.Generic.List<proto_structs.BuildingJob> _buildingJobs = new global::System.Collections.Generic.List<proto_structs.BuildingJob>();
        private IExtension extensionObject;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"serverTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong serverTime
        {
            get { return _serverTime; }
            set { _serverTime = value; }
        }

        [global::ProtoBuf.ProtoMember(3, Name = @"marchJobs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<proto_structs.MarchJob> marchJobs
        {
            get { return _marchJobs; }
        }

        [global::ProtoBuf.ProtoMember(4, Name = @"buildingJobs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<proto_structs.BuildingJob> buildingJobs
        {
            get { return _buildingJobs; }
        }

        /// <summary>
        /// nextRefreshTime is declared after the lists but carries tag 5; protobuf-net writes
        /// members in tag order, so it follows buildingJobs on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"nextRefreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong nextRefreshTime
        {
            get { return _nextRefreshTime; }
            set { _nextRefreshTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
