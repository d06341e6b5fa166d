/*
 * Request message that deletes an alliance territory, identifying it by string id together with
 * the cell (x, y). All four fields are required and serialized on every write, including
 * coordinates of 0.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqDeleteAllianceTerritory")]
    public class RqDeleteAllianceTerritory : object, IExtensible
    {
        private RqData _rqData;
        private string _id;
        private uint _x;
        private uint _y;
        private IExtension extensionObject;

        public RqDeleteAllianceTerritory() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// The tag numbers differ from RqCreateAllianceTerritory, where x and y are tags 2 and 3;
        /// here id takes tag 2 and the coordinates take tags 3 and 4.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"x", DataFormat = DataFormat.TwosComplement)]
        public uint x
        {
            get { return _x; }
            set { _x = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"y", DataFormat = DataFormat.TwosComplement)]
        public uint y
        {
            get { return _y; }
            set { _y = value; }
        }
        /// <summary>
        /// Unknown tags are retained here.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
