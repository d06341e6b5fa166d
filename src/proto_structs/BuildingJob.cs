/*
 * Carries one building job as a protobuf-net message: a job id, the owning player id, an end value
 * and a duration. All four fields are required and are written even when zero or empty.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    #region User Defined Struct

    [Serializable, ProtoContract(Name = "BuildingJob")]
    public partial class BuildingJob : IExtensible
    {
        #region Standard Class Members
        private IExtension extensionObject;

        public BuildingJob()
        {
        }

        /// <summary>
        /// protobuf-net calls this to keep fields it reads but this class does not declare, so they
        /// are written back unchanged.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion Standard Class Members

        #region User Member Field
        private string _id;
        private string _playerId;
        /// <summary>
        /// endAt is unsigned 64-bit while duration is unsigned 32-bit; both are varints, so their
        /// size on the wire grows with the value, not the type.
        /// </summary>
        private ulong _endAt;
        private uint _duration;
        #endregion User Member Field

        #region User Member Property
        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = "playerId", DataFormat = DataFormat.Default)]
        public string playerId
        {
            get { return _playerId; }
            set { _playerId = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = "endAt", DataFormat = DataFormat.TwosComplement)]
        public ulong endAt
        {
            get { return _endAt; }
            set { _endAt = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = "duration", DataFormat = DataFormat.TwosComplement)]
        public uint duration
        {
            get { return _duration; }
            set { _duration = value; }
        }
        #endregion User Member Property
    }

    #endregion User Defined Struct
}
