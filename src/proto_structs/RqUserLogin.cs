/*
 * Login request carrying the common header, a user id and login token, then the locale, a realm
 * number, a player id and a boolean flag in tags 4 to 7. protobuf-net maps each property by its
 * tag. String members that are empty, and numeric or flag members at their declared defaults, are
 * left off the wire.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    /// <summary>
    /// Logs a user into one realm with one of its players; isLogin is false for the relogin after a reconnect.
    /// </summary>
    [Serializable, ProtoContract(Name="RqUserLogin")]
    public class RqUserLogin : IExtensible
    {
        private RqData _rqData;
        private string _userId = "";
        /// <summary>
        /// Sent as a plain length-prefixed UTF-8 string under tag 3; nothing in this class encodes
        /// or checks it.
        /// </summary>
        private string _loginToken = "";
        /// <summary>
        /// Locale has no DefaultValue here and is written with the TwosComplement format as a
        /// varint of its numeric value.
        /// </summary>
        private Locale _locale;
        /// <summary>
        /// A realmId of 0 matches the default and is not written, so the receiver sees 0 either
        /// way.
        /// </summary>
        private uint _realmId;
        /// <summary>
        /// Empty by default; an empty playerId is omitted from the encoding.
        /// </summary>
        private string _playerId = "";
        private bool _isLogin;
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="userId", DataFormat=DataFormat.Default)]
        public string userId
        {
            get
            {
                return this._userId;
            }
            set
            {
                this._userId = value;
            }
        }

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="loginToken", DataFormat=DataFormat.Default)]
        public string loginToken
        {
            get
            {
                return this._loginToken;
            }
            set
            {
                this._loginToken = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="locale", DataFormat=DataFormat.TwosComplement)]
        public Locale locale
        {
            get
            {
                return this._locale;
            }
            set
            {
                this._locale = value;
            }
        }

        [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="realmId", DataFormat=DataFormat.TwosComplement)]
        public uint realmId
        {
            get
            {
                return this._realmId;
            }
            set
            {
                this._realmId = value;
            }
        }

        [DefaultValue(""), ProtoMember(6, IsRequired=false, Name="playerId", DataFormat=DataFormat.Default)]
        public string playerId
        {
            get
            {
                return this._playerId;
            }
            set
            {
                this._playerId = value;
            }
        }

        /// <summary>
        /// false equals the declared default and is not written. A receiver therefore sees the same
        /// as a message that omits tag 7; true is sent as a varint 1.
        /// </summary>
        [DefaultValue(false), ProtoMember(7, IsRequired=false, Name="isLogin", DataFormat=DataFormat.TwosComplement)]
        public bool isLogin
        {
            get
            {
                return this._isLogin;
            }
            set
            {
                this._isLogin = value;
            }
        }
    }
}
