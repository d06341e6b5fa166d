/*
 * Exposes a ListView component to Lua. reg builds the ListView type table from three kinds of
 * member: method wrappers, write-only handler properties and a read-only ItemRanges property.
 * Every wrapper follows one path: checkSelf takes the instance from the Lua stack, arguments are
 * read from stack index 2 onward, and the component is called. The wrapper then pushes true,
 * followed by any result, and returns how many values it pushed. Any exception is caught and
 * passed to error, so a failing call returns error's result instead of the true flag.
 */
using System;
using SLua;
using LuaInterface;

public class Lua_ListView : LuaObject {
	/// <summary>
	/// All addMember calls sit between getTypeTable and createTypeMetatable. Each one adds a name
	/// that Lua can use on a ListView instance.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"ListView");
		addMember(l,ForeachVisible);
		addMember(l,MoveScrollView);
		addMember(l,MoveToItemPos);
		addMember(l,ReloadData);
		addMember(l,Clear);
		addMember(l,ResetPosition);
		addMember(l,SetWithPanel);
		addMember(l,StopMove);
		addMember(l,GetItemToTopMove);
		// The handler members pass null as their getter, so Lua can assign them but cannot read
		// them back. The trailing true registers each as an instance member.
		addMember(l,"getItemHandler",null,set_getItemHandler,true);
		addMember(l,"returnItemHandler",null,set_returnItemHandler,true);
		addMember(l,"getItemCountHandler",null,set_getItemCountHandler,true);
		addMember(l,"getItemHeightHandler",null,set_getItemHeightHandler,true);
		addMember(l,"updateItemDataHandler",null,set_updateItemDataHandler,true);
		addMember(l,"afterAddItemHandler",null,set_afterAddItemHandler,true);
		addMember(l,"dragToEndHandler",null,set_dragToEndHandler,true);
		addMember(l,"dragToStartHandler",null,set_dragToStartHandler,true);
		addMember(l,"dragAwayFromStartHandler",null,set_dragAwayFromStartHandler,true);
		addMember(l,"dragEndFromTop",null,set_dragEndFromTop,true);
		addMember(l,"dragEndFromBottom",null,set_dragEndFromBottom,true);
		// ItemRanges is the reverse of the handlers: it has a getter and no setter, so Lua can
		// read it but not assign it.
		addMember(l,"ItemRanges",get_ItemRanges,null,true);
		// No constructor is registered, so Lua works only with ListView instances it gets from
		// elsewhere. MonoBehaviour is given as the base type.
		createTypeMetatable(l,null, typeof(ListView),typeof(UnityEngine.MonoBehaviour));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ForeachVisible(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			System.Action<UnityEngine.GameObject> a1;
			// Argument 2 is converted to an Action<GameObject> that ForeachVisible receives. The
			// return code of checkDelegate is not used here, unlike in the handler setters below.
			LuaDelegation.checkDelegate(l,2,out a1);
			self.ForeachVisible(a1);
			// Methods with no return value push only the success flag, so Lua receives exactly one
			// value.
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MoveScrollView(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			UnityEngine.Vector3 a1;
			// Argument 2 is read as a Vector3 and passed straight to the component.
			checkType(l,2,out a1);
			self.MoveScrollView(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int MoveToItemPos(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			Int32 a1;
			// Argument 2 is read as an Int32 and passed to MoveToItemPos as is.
			checkType(l,2,out a1);
			self.MoveToItemPos(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ReloadData(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			self.ReloadData();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Clear(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			self.Clear();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetPosition(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			self.ResetPosition();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetWithPanel(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			System.Boolean a1;
			// Argument 2 is read as a Boolean before SetWithPanel is called.
			checkType(l,2,out a1);
			self.SetWithPanel(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StopMove(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			self.StopMove();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetItemToTopMove(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// GetItemToTopMove is the only method wrapper here that returns a value. It pushes the
			// flag and then ret, which is why it returns 2.
			var ret=self.GetItemToTopMove(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_getItemHandler(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			ListView.GetItem v;
			// The return code of checkDelegate says how to apply v. 0 replaces the handler, 1 adds
			// v to its invocation list and 2 removes it. Any other code leaves the handler
			// unchanged, yet the wrapper still pushes true.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			// Assigning with op 0 drops every delegate added earlier. For example, if A was added
			// with op 1 and B is then assigned with op 0, only B runs.
			if(op==0) self.getItemHandler=v;
			else if(op==1) self.getItemHandler+=v;
			else if(op==2) self.getItemHandler-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_returnItemHandler(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			ListView.ReturnItem v;
			// The same op-driven assign, add or remove as set_getItemHandler, here applied to
			// returnItemHandler.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.returnItemHandler=v;
			else if(op==1) self.returnItemHandler+=v;
			else if(op==2) self.returnItemHandler-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_getItemCountHandler(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			ListView.GetItemCount v;
			// Again op 0, 1 or 2 selects assign, add or remove, now for the handler that reports
			// the item count.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.getItemCountHandler=v;
			else if(op==1) self.getItemCountHandler+=v;
			else if(op==2) self.getItemCountHandler-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_getItemHeightHandler(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			ListView.GetItemHeight v;
			// Here the same op-driven assign, add or remove acts on getItemHeightHandler.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.getItemHeightHandler=v;
			else if(op==1) self.getItemHeightHandler+=v;
			else if(op==2) self.getItemHeightHandler-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_updateItemDataHandler(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			ListView.UpdateItemData v;
			// Lua can replace, extend or shrink updateItemDataHandler with this op code.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.updateItemDataHandler=v;
			else if(op==1) self.updateItemDataHandler+=v;
			else if(op==2) self.updateItemDataHandler-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_afterAddItemHandler(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			ListView.AfterAddItem v;
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.afterAddItemHandler=v;
			else if(op==1) self.afterAddItemHandler+=v;
			else if(op==2) self.afterAddItemHandler-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dragToEndHandler(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			ListView.DragToEnd v;
			// The drag setters that follow all repeat the op pattern, each writing to its own
			// delegate field.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.dragToEndHandler=v;
			else if(op==1) self.dragToEndHandler+=v;
			else if(op==2) self.dragToEndHandler-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dragToStartHandler(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			ListView.DragToStart v;
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.dragToStartHandler=v;
			else if(op==1) self.dragToStartHandler+=v;
			else if(op==2) self.dragToStartHandler-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dragAwayFromStartHandler(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			ListView.DragAwayFromStart v;
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.dragAwayFromStartHandler=v;
			else if(op==1) self.dragAwayFromStartHandler+=v;
			else if(op==2) self.dragAwayFromStartHandler-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dragEndFromTop(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			ListView.onDragEndFromTop v;
			// This field and dragEndFromBottom are named without the Handler suffix. The Lua names
			// registered in reg match those field names exactly.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.dragEndFromTop=v;
			else if(op==1) self.dragEndFromTop+=v;
			else if(op==2) self.dragEndFromTop-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dragEndFromBottom(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			ListView.onDragEndFromBottom v;
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.dragEndFromBottom=v;
			else if(op==1) self.dragEndFromBottom+=v;
			else if(op==2) self.dragEndFromBottom-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ItemRanges(IntPtr l) {
		try {
			ListView self=(ListView)checkSelf(l);
			// The flag goes first and the ItemRanges value second, so Lua receives two values.
			pushValue(l,true);
			pushValue(l,self.ItemRanges);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
}
