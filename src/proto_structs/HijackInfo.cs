/*
 * A protobuf-net message carrying three required unsigned 64-bit amounts, a repeated list of
 * Reward entries under tag 4, and an optional unsigned count.
 */
using System;
using System.Collections.Generic;

namespace proto_structs
{    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HijackInfo")]
    public class HijackInfo : global::ProtoBuf.IExtensible
    {
        public HijackInfo() { }

        private ulong _food;
        /// <summary>
        /// The three amounts are ulong varints, so values up to 2^64-1 fit. Because they are
        /// required, they are written even when zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"food", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong food
        {
            get { return _food; }
            set { _food = value; }
        }

        private ulong _silver;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong silver
        {
            get { return _silver; }
            set { _silver = value; }
        }

        private ulong _wood;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"wood", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong wood
        {
            get { return _wood; }
            set { _wood = value; }
        }

        /// <summary>
        /// The list is created once and exposed without a setter, so it is never null. Callers add
        /// or clear items in place, and deserializing appends each tag-4 entry to it. An empty list
        /// writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto_structs.Reward> _itemList = new global::System.Collections.Generic.List<proto_structs.Reward>();
        [global::ProtoBuf.ProtoMember(4, Name = @"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<proto_structs.Reward> itemList
        {
            get { return _itemList; }
        }

        private uint _exp;
        /// <summary>
        /// Optional with a default of zero, so an exp of 0 is not written and a reader cannot tell
        /// zero from absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
