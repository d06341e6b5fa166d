/*
 * Request message that registers a device. It has required fields for mobile id, locale, channel,
 * token, device id and type, app id and an ext string, then five optional strings for the weltevel
 * device ids, ip and app version. The optional strings start empty and carry DefaultValue(""), so
 * protobuf-net writes them only once they hold a non-empty value. RqData also has a deviceId, but
 * this message sends its own deviceId at tag 6 next to the header, and the two are separate
 * fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqDeviceReg")]
    public class RqDeviceReg : object, IExtensible
    {
        private RqData _rqData;
        private string _mobileId;
        private Locale _locale;
        private string _channel;
        private string _token;
        private string _deviceId;
        private string _deviceType;
        private string _appId;
        private string _ext;
        private IExtension extensionObject;
        /// <summary>
        /// These five initial values must stay equal to their DefaultValue attributes, or unset
        /// fields would start appearing on the wire.
        /// </summary>
        private string _weltevel_deviceId = string.Empty;
        private string _weltevel_deviceId1 = string.Empty;
        private string _weltevel_deviceId2 = string.Empty;
        private string _ip = string.Empty;
        private string _appVersion = string.Empty;

        public RqDeviceReg() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"mobileId", DataFormat = DataFormat.Default)]
        public string mobileId
        {
            get { return _mobileId; }
            set { _mobileId = value; }
        }

        /// <summary>
        /// locale is an enum encoded as the varint of its integer value, so renumbering Locale
        /// members changes its meaning for the receiver.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"locale", DataFormat = DataFormat.TwosComplement)]
        public Locale locale
        {
            get { return _locale; }
            set { _locale = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"channel", DataFormat = DataFormat.Default)]
        public string channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        /// <summary>
        /// Because it is required, an empty token is still written as a zero-length tag-5 string.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"token", DataFormat = DataFormat.Default)]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }

        [ProtoMember(6, IsRequired = true, Name = @"deviceId", DataFormat = DataFormat.Default)]
        public string deviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        [ProtoMember(7, IsRequired = true, Name = @"deviceType", DataFormat = DataFormat.Default)]
        public string deviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        [ProtoMember(8, IsRequired = true, Name = @"appId", DataFormat = DataFormat.Default)]
        public string appId
        {
            get { return _appId; }
            set { _appId = value; }
        }

        /// <summary>
        /// ext is the last required field; tags 10 to 14 are optional.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name = @"ext", DataFormat = DataFormat.Default)]
        public string ext
        {
            get { return _ext; }
            set { _ext = value; }
        }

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
        /// ip is optional like the ids before it: an empty string leaves tag 13 out, and any other
        /// value writes it.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(13, IsRequired = false, Name = @"ip", DataFormat = DataFormat.Default)]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        /// <summary>
        /// appVersion is tag 14 here but tag 13 in RqCreateUser, so the appVersion fields of the
        /// two messages aren't interchangeable by tag.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(14, IsRequired = false, Name = @"appVersion", DataFormat = DataFormat.Default)]
        public string appVersion
        {
            get { return _appVersion; }
            set { _appVersion = value; }
        }
        /// <summary>
        /// Stores unrecognised tags so they survive a read-modify-write cycle.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
