/*
 * Registers MailRewardToaster.MailAttachmentToasterInfo with SLua under that dotted name, with
 * Toaster.ToasterInfo as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_MailRewardToaster_MailAttachmentToasterInfo : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"MailRewardToaster.MailAttachmentToasterInfo");
		createTypeMetatable(l,null, typeof(MailRewardToaster.MailAttachmentToasterInfo),typeof(Toaster.ToasterInfo));
	}
}
