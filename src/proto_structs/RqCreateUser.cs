/*
 * Request message that creates a player. It has required fields for name, gender, camp, icon,
 * description, realm, token and a recommend flag, plus four optional strings for the weltevel
 * device ids and the app version. The optional strings start empty and carry DefaultValue(""), so
 * protobuf-net leaves them out of the payload while they stay empty. When they are absent on
 * reading, they stay empty, so readers see an empty string, not null. System.ComponentModel is
 * imported for that DefaultValue attribute.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqCreateUser")]
    public class RqCreateUser : object, IExtensible
    {
        private RqData _rqData;
        private string _playerName;
        private GenderType _gender;
        private CampType _camp;
        private string _playerIcon;
        private string _playerDesc;
        private uint _realmId;
        private string _token;
        private bool _isRecommend;
        private IExtension extensionObject;
        /// <summary>
        /// Starting these at empty matches DefaultValue, so an unset field is skipped on
        /// serialization.
        /// </summary>
        private string _weltevel_deviceId = string.Empty;
        private string _weltevel_deviceId1 = string.Empty;
        private string _weltevel_deviceId2 = string.Empty;
        private string _appVersion = string.Empty;

        public RqCreateUser() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"playerName", DataFormat = DataFormat.Default)]
        public string playerName
        {
            get { return _playerName; }
            set { _playerName = value; }
        }

        /// <summary>
        /// gender and camp are enums sent as varints of their underlying values.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"gender", DataFormat = DataFormat.TwosComplement)]
        public GenderType gender
        {
            get { return _gender; }
            set { _gender = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"camp", DataFormat = DataFormat.TwosComplement)]
        public CampType camp
        {
            get { return _camp; }
            set { _camp = value; }
        }

        [ProtoMember(5, IsRequired = true, Name = @"playerIcon", DataFormat = DataFormat.Default)]
        public string playerIcon
        {
            get { return _playerIcon; }
            set { _playerIcon = value; }
        }

        [ProtoMember(6, IsRequired = true, Name = @"playerDesc", DataFormat = DataFormat.Default)]
        public string playerDesc
        {
            get { return _playerDesc; }
            set { _playerDesc = value; }
        }

        /// <summary>
        /// realmId is an unsigned varint, and because it is required it is sent even when 0.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name = @"realmId", DataFormat = DataFormat.TwosComplement)]
        public uint realmId
        {
            get { return _realmId; }
            set { _realmId = value; }
        }

        [ProtoMember(8, IsRequired = true, Name = @"token", DataFormat = DataFormat.Default)]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }

        /// <summary>
        /// isRecommend is the last required member; every tag from 10 on is optional.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name = @"isRecommend", DataFormat = DataFormat.Default)]
        public bool isRecommend
        {
            get { return _isRecommend; }
            set { _isRecommend = value; }
        }

        /// <summary>
        /// With DefaultValue("") and IsRequired false, an empty weltevel_deviceId is not written,
        /// while a value like "abc" is written as tag 10.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(10, IsRequired = false, Name = @"weltevel_deviceId", DataFormat = DataFormat.Default)]
        public string weltevel_deviceId
        {
            get { return _weltevel_deviceId; }
            set { _weltevel_deviceId = value; }
        }

        [DefaultValue("")]
        [ProtoMember(11, IsRequired = false, Name = @"weltevel_deviceId1", DataFormat = DataFormat.Default)]
        public string weltevel_deviceId1
        {
            get { return _weltevel_deviceId1; }
            set { _weltevel_deviceId1 = value; }
        }

        [DefaultValue("")]
        [ProtoMember(12, IsRequired = false, Name = @"weltevel_deviceId2", DataFormat = DataFormat.Default)]
        public string weltevel_deviceId2
        {
            get { return _weltevel_deviceId2; }
            set { _weltevel_deviceId2 = value; }
        }

        /// <summary>
        /// appVersion is tag 13 here but tag 14 in RqDeviceReg, so tags can't be copied between the
        /// two messages.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(13, IsRequired = false, Name = @"appVersion", DataFormat = DataFormat.Default)]
        public string appVersion
        {
            get { return _appVersion; }
            set { _appVersion = value; }
        }
        /// <summary>
        /// Any tag this class doesn't declare is kept here and written back unchanged.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
