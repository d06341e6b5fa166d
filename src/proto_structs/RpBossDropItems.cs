/*
 * Wraps a repeated list of BossDropItem entries in a protobuf-net message, with each item written
 * as its own nested message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto_structs
{
    #region User Defined Struct

    [Serializable, ProtoContract(Name = "RpBossDropItems")]
    public partial class RpBossDropItems : IExtensible
    {
        #region Standard Class Members
        private IExtension extensionObject;

        public RpBossDropItems()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion Standard Class Members

        #region User Member Field
        private readonly List<proto_structs.BossDropItem> _dropItems = new List<proto_structs.BossDropItem>();
        #endregion User Member Field

        #region User Member Property
        /// <summary>
        /// The list is the only field and uses field number 4, so any writer or reader of this
        /// message must use tag 4 for the items. The getter exposes the owned list, which is never
        /// null.
        /// </summary>
        [ProtoMember(4, Name = "dropItems", DataFormat = DataFormat.Default)]
        public List<proto_structs.BossDropItem> dropItems
        {
            get { return _dropItems; }
        }
        #endregion User Member Property
    }

    #endregion User Defined Struct
}
