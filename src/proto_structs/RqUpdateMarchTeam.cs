/*
 * Request that sets the generals of one march team in one city. Tags 2 and 3 name the city and
 * team by id string, and tag 4 repeats one GeneralInMarchTeam message per general. Strings start
 * empty and the list starts empty, so an untouched member is omitted when writing.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqUpdateMarchTeam")]
    public class RqUpdateMarchTeam : IExtensible
    {
        private RqData _rqData;
        private string _cityId = "";
        private string _marchTeamId = "";
        /// <summary>
        /// Readonly and created with the object; callers add generals through the getter.
        /// protobuf-net deserializes into this same instance.
        /// </summary>
        private readonly List<GeneralInMarchTeam> _generalInMarchTeam = new List<GeneralInMarchTeam>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="rqData", DataFormat=DataFormat.Default)]
        public RqData rqData
        {
            get
            {
                return this._rqData;
            }
            set
            {
                this._rqData = value;
            }
        }

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="cityId", DataFormat=DataFormat.Default)]
        public string cityId
        {
            get
            {
                return this._cityId;
            }
            set
            {
                this._cityId = value;
            }
        }

        /// <summary>
        /// Empty is the default and is not written, so a request without a team id arrives with
        /// marchTeamId empty.
        /// </summary>
        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="marchTeamId", DataFormat=DataFormat.Default)]
        public string marchTeamId
        {
            get
            {
                return this._marchTeamId;
            }
            set
            {
                this._marchTeamId = value;
            }
        }

        /// <summary>
        /// Each general becomes one length-prefixed tag 4 record. List order is kept on the wire
        /// and after reading, and duplicates are not filtered here.
        /// </summary>
        [ProtoMember(4, Name="generalInMarchTeam", DataFormat=DataFormat.Default)]
        public List<GeneralInMarchTeam> generalInMarchTeam
        {
            get
            {
                return this._generalInMarchTeam;
            }
        }
    }
}
