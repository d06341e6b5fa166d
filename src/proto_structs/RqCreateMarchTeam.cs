/*
 * Request message that creates a march team from a city, a position and a list of generals. The
 * list is created with the object and has no setter. Callers add to it before sending, and
 * protobuf-net appends decoded entries to it when reading.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqCreateMarchTeam")]
    public class RqCreateMarchTeam : object, IExtensible
    {
        private RqData _rqData;
        private string _cityId;
        private uint _position;
        private IExtension extensionObject;
        /// <summary>
        /// Because this list is never null, an empty team simply writes no tag-4 entries.
        /// </summary>
        private readonly List<GeneralInMarchTeam> _generalInMarchTeam = new List<GeneralInMarchTeam>();

        public RqCreateMarchTeam() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"cityId", DataFormat = DataFormat.Default)]
        public string cityId
        {
            get { return _cityId; }
            set { _cityId = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        public uint position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// This field is not required. Each GeneralInMarchTeam is written as its own
        /// length-prefixed tag-4 entry, in list order.
        /// </summary>
        [ProtoMember(4, Name = @"generalInMarchTeam", DataFormat = DataFormat.Default)]
        public List<GeneralInMarchTeam> generalInMarchTeam => _generalInMarchTeam;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
