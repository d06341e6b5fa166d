/*
 * Turns the value at Lua stack index p into a typed C# delegate, with one checkDelegate overload
 * for each delegate type and every overload following the same steps. Nil gives a null delegate,
 * and userdata is taken through LuaObject.checkObj and cast directly. For any other value, the
 * stack top left after LuaObject.extractFunction is read as a LuaDelegate. If that LuaDelegate
 * already holds a converted delegate in ld.d, that delegate is reused. Otherwise a closure is
 * built that pushes its C# arguments, calls ld.pcall, reads back any return value, restores the
 * stack height, and is stored in ld.d. C# overload resolution on the out parameter's type picks
 * the matching method, so each delegate type needs its own overload here.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace SLua
{
	/// <summary>
	/// Holds only static conversion overloads and no fields of its own. Each overload returns the
	/// int from LuaObject.extractFunction unchanged on every path, so callers receive that value
	/// whichever branch produced the delegate.
	/// </summary>
	public class LuaDelegation : LuaObject
	{
		/// <summary>
		/// Builds a DI18n.OutCompleteCallBack, a delegate with no parameters and no result. This
		/// first overload carries the detailed notes; the later overloads differ only in delegate
		/// type, argument pushes and return handling.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out DI18n.OutCompleteCallBack ua)
		{
			LuaDelegate ld;
			// extractFunction runs before the nil and userdata tests, so it is called for every
			// input, including the ones that return early below.
			int all = LuaObject.extractFunction (l, p);
			// Nil maps to a null delegate, so whatever the caller assigns ua to receives null
			// rather than a wrapper that would call nothing.
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (DI18n.OutCompleteCallBack)LuaObject.checkObj (l, p);
				return all;
			}
			// Index -1 is the stack top after extractFunction. The value there is read as a
			// LuaDelegate, and on the uncached path it is the single slot popped below.
			LuaObject.checkType(l,-1,out ld);
			// When ld.d is already set, that delegate is cast and returned, so converting the same
			// LuaDelegate again yields the same delegate instance. Reusing the instance keeps C#
			// delegate equality working, for example when a handler is removed with -=. The cast
			// throws InvalidCastException if ld.d was first built for a delegate type not
			// compatible with this one.
			if(ld.d!=null)
			{
				ua=(DI18n.OutCompleteCallBack)ld.d;
				return all;
			}
			// The pop uses the incoming l, before it is reassigned, so it removes the slot
			// checkType read at -1 from the same stack it was read from.
			LuaDLL.lua_pop(l,1);	
			// The closure below captures the parameter l itself, not a copy of its value. After l
			// is replaced by the L of the LuaState found for the incoming pointer, every later
			// invocation of the delegate runs against that L.
			l=LuaState.get(l).L;
			// With no parameters, nothing is pushed between pushTry and pcall, so the argument
			// count passed to pcall is 0.
			ua=()=>{
				// pushTry returns a stack index. That index is handed to pcall, and the cleanup
				// step measures from it.
				int error = LuaObject.pushTry(l);
				ld.pcall(0,error);
				// lua_settop(l, error-1) cuts the stack to error-1 slots. If pushTry returned 5,
				// the stack goes back to 4 entries, dropping slot 5 and everything the call left
				// above it, so repeated invocations do not grow the stack.
				LuaDLL.lua_settop(l,error-1);
			};
			// Storing the closure in ld.d is what makes the cached branch above hit on the next
			// conversion of this LuaDelegate.
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to DragDropController.NotifyDraggedHandler, which takes an IDraggable, a
		/// Vector2 and an object and returns nothing.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out DragDropController.NotifyDraggedHandler ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (DragDropController.NotifyDraggedHandler)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(DragDropController.NotifyDraggedHandler)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			// As in every overload, the pop above has already used the original pointer before l
			// is switched to the state's L for the closure.
			l=LuaState.get(l).L;
			ua=(global::IDraggable a1, UnityEngine.Vector2 a2, System.Object a3)=>{
				int error = LuaObject.pushTry(l);
				// Arguments are pushed in parameter order, so a1 becomes the first Lua argument.
				// The 3 given to pcall must equal the number of pushes, or arguments would be
				// dropped or misplaced.
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				LuaObject.pushValue(l,a3);
				ld.pcall(3,error);
				// A void handler reads no result; settop discards anything the call left on the
				// stack.
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to DragDropController.NotifyDroppedHandler. It follows the dragged handler
		/// exactly except that the second argument is an IDroppable instead of a Vector2.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out DragDropController.NotifyDroppedHandler ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (DragDropController.NotifyDroppedHandler)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(DragDropController.NotifyDroppedHandler)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(global::IDraggable a1, global::IDroppable a2, System.Object a3)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				LuaObject.pushValue(l,a3);
				// Three values were pushed after pushTry, matching the count of 3 passed here.
				ld.pcall(3,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to DragDropController.NotifyLockHandler, a parameterless void delegate, so its
		/// closure pushes nothing and passes 0 to pcall.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out DragDropController.NotifyLockHandler ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (DragDropController.NotifyLockHandler)LuaObject.checkObj (l, p);
				return all;
			}
			// If extractFunction left something other than a LuaDelegate-compatible value at -1,
			// what happens is decided inside checkType, before any caching.
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(DragDropController.NotifyLockHandler)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to EventDelegate.Callback, another parameterless void delegate built exactly
		/// like the first overload.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out EventDelegate.Callback ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (EventDelegate.Callback)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(EventDelegate.Callback)ld.d;
				return all;
			}
			// Pop before reassigning l, on the same stack checkType read from.
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to GridView.AfterAddItem, taking a GameObject and two ints, pushed as three Lua
		/// arguments in that order.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out GridView.AfterAddItem ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (GridView.AfterAddItem)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(GridView.AfterAddItem)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1, System.Int32 a2, System.Int32 a3)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				LuaObject.pushValue(l,a3);
				// The count of 3 here matches the GameObject plus the two ints pushed above.
				ld.pcall(3,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to GridView.GetItem, the first overload here whose delegate returns a value:
		/// two ints in, a GameObject out.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out GridView.GetItem ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (GridView.GetItem)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(GridView.GetItem)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			// Both int parameters are pushed as separate Lua arguments, so pcall receives a count
			// of 2.
			ua=(System.Int32 a1, System.Int32 a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				ld.pcall(2,error);
				// ret is declared here and filled by checkType, so whatever checkType produces
				// from the Lua result becomes the delegate's return value.
				UnityEngine.GameObject ret;
				// The result is read from error+1, the first slot above the index pushTry
				// returned. With error at 7, the value comes from slot 8 and the stack is then cut
				// to 6 slots.
				LuaObject.checkType(l,error+1,out ret);
				// The read must come before this trim. Swapping the two lines would read from a
				// slot that settop has already removed.
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to GridView.GetItemCount, which takes no arguments and returns an int read back
		/// from the Lua call.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out GridView.GetItemCount ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (GridView.GetItemCount)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(GridView.GetItemCount)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				ld.pcall(0,error);
				System.Int32 ret;
				// With no arguments pushed, the int result is still taken from error+1, the same
				// slot every returning overload uses.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to GridView.ReturnItem, whose signature matches AfterAddItem: a GameObject and
		/// two ints, no result.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out GridView.ReturnItem ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (GridView.ReturnItem)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(GridView.ReturnItem)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1, System.Int32 a2, System.Int32 a3)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				LuaObject.pushValue(l,a3);
				// Three pushes precede this call, so the count is 3.
				ld.pcall(3,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to GridView.UpdateItemData, again a GameObject and two ints with no result. It
		/// is built the same way as ReturnItem but cached per delegate type through ld.d.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out GridView.UpdateItemData ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (GridView.UpdateItemData)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(GridView.UpdateItemData)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			// Each converted delegate type gets its own closure; parameter names a1..a3 only fix
			// push order.
			ua=(UnityEngine.GameObject a1, System.Int32 a2, System.Int32 a3)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				LuaObject.pushValue(l,a3);
				ld.pcall(3,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to ListView.AfterAddItem. Unlike the GridView version, it takes only a
		/// GameObject and one int, so two values are pushed.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out ListView.AfterAddItem ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (ListView.AfterAddItem)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(ListView.AfterAddItem)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1, System.Int32 a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				// The count of 2 matches the two pushes of a1 and a2.
				ld.pcall(2,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to ListView.DragAwayFromStart, a parameterless void delegate.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out ListView.DragAwayFromStart ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (ListView.DragAwayFromStart)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(ListView.DragAwayFromStart)ld.d;
				return all;
			}
			// The slot read by checkType at -1 is removed only on this uncached path.
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to ListView.DragToEnd, parameterless and void.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out ListView.DragToEnd ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (ListView.DragToEnd)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(ListView.DragToEnd)ld.d;
				return all;
			}
			// The pop happens before l is switched, keeping it on the stack checkType used.
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to ListView.DragToStart, parameterless and void.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out ListView.DragToStart ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (ListView.DragToStart)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(ListView.DragToStart)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				// Zero arguments were pushed after pushTry.
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to ListView.GetItem: one int in, a GameObject out, read from the slot just
		/// above error.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out ListView.GetItem ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (ListView.GetItem)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(ListView.GetItem)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			// The single int parameter is pushed as one Lua argument, so pcall receives 1.
			ua=(System.Int32 a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				ld.pcall(1,error);
				UnityEngine.GameObject ret;
				// With error at 3, the GameObject is read from slot 4 before settop cuts the stack
				// to 2.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to ListView.GetItemCount, with no arguments and an int result, built like the
		/// GridView version.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out ListView.GetItemCount ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (ListView.GetItemCount)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(ListView.GetItemCount)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				ld.pcall(0,error);
				System.Int32 ret;
				// The int is read before the trim below, as in every returning overload.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to ListView.GetItemHeight: one int in, a float (System.Single) out.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out ListView.GetItemHeight ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (ListView.GetItemHeight)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(ListView.GetItemHeight)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(System.Int32 a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				ld.pcall(1,error);
				// The float result comes from error+1 through the float overload of checkType,
				// chosen by the out variable's type.
				System.Single ret;
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to ListView.ReturnItem: a GameObject and an int, no result.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out ListView.ReturnItem ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (ListView.ReturnItem)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(ListView.ReturnItem)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1, System.Int32 a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				// Two pushes, so a count of 2.
				ld.pcall(2,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to ListView.UpdateItemData, with the same GameObject and int signature as
		/// ReturnItem.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out ListView.UpdateItemData ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (ListView.UpdateItemData)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(ListView.UpdateItemData)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1, System.Int32 a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				// The count of 2 matches a1 and a2 pushed above.
				ld.pcall(2,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to ListView.onDragEndFromBottom, parameterless and void.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out ListView.onDragEndFromBottom ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (ListView.onDragEndFromBottom)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(ListView.onDragEndFromBottom)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				// Nothing is pushed, so the count is 0.
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to ListView.onDragEndFromTop, parameterless and void.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out ListView.onDragEndFromTop ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (ListView.onDragEndFromTop)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(ListView.onDragEndFromTop)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				ld.pcall(0,error);
				// Trimming to error-1 removes everything from the pushTry slot upward.
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to ResMgr.OnAssetLoadedFailed, which receives one string.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out ResMgr.OnAssetLoadedFailed ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (ResMgr.OnAssetLoadedFailed)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(ResMgr.OnAssetLoadedFailed)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(System.String a1)=>{
				int error = LuaObject.pushTry(l);
				// The string is pushed as the single Lua argument; how a null string is
				// represented is up to pushValue.
				LuaObject.pushValue(l,a1);
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to SocketMgr.FailCallbak, a parameterless void delegate, used here under that
		/// exact type name.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out SocketMgr.FailCallbak ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (SocketMgr.FailCallbak)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(SocketMgr.FailCallbak)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				// The count of 0 matches the empty push list.
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to SocketMgr.SuccessCallback, parameterless and void.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out SocketMgr.SuccessCallback ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (SocketMgr.SuccessCallback)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(SocketMgr.SuccessCallback)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				// No arguments are pushed, so pcall receives 0.
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to SpringPanel.OnFinished, parameterless and void.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out SpringPanel.OnFinished ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (SpringPanel.OnFinished)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(SpringPanel.OnFinished)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				// Zero arguments follow pushTry.
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to the plain System.Action. Because ld.d is shared per LuaDelegate, a function
		/// first converted to another parameterless delegate type cannot be cast to Action here.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Action ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Action)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Action)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				// The count of 0 matches the empty push list.
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to TimerManager.OnBeginTimerDelegate, parameterless and void.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out TimerManager.OnBeginTimerDelegate ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (TimerManager.OnBeginTimerDelegate)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(TimerManager.OnBeginTimerDelegate)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				// Nothing is pushed before this call.
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to TimerManager.OnEndTimerDelegate, parameterless and void.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out TimerManager.OnEndTimerDelegate ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (TimerManager.OnEndTimerDelegate)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(TimerManager.OnEndTimerDelegate)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				// The count of 0 matches the empty push list.
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to TimerManager.TimerTickDelegate, which passes one float to Lua on each
		/// invocation.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out TimerManager.TimerTickDelegate ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (TimerManager.TimerTickDelegate)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(TimerManager.TimerTickDelegate)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(System.Single a1)=>{
				int error = LuaObject.pushTry(l);
				// The float is the only argument, giving the count of 1.
				LuaObject.pushValue(l,a1);
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UICenterOnChild.OnCenterCallback, which receives one GameObject.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UICenterOnChild.OnCenterCallback ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UICenterOnChild.OnCenterCallback)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UICenterOnChild.OnCenterCallback)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// One push, so a count of 1.
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIEventListener.BoolDelegate: a GameObject followed by a bool.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIEventListener.BoolDelegate ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIEventListener.BoolDelegate)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIEventListener.BoolDelegate)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1, System.Boolean a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// The bool is pushed second, so it arrives as the second Lua argument.
				LuaObject.pushValue(l,a2);
				ld.pcall(2,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIEventListener.FloatDelegate: a GameObject followed by a float.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIEventListener.FloatDelegate ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIEventListener.FloatDelegate)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIEventListener.FloatDelegate)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1, System.Single a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				// Two pushes match the count of 2.
				ld.pcall(2,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIEventListener.KeyCodeDelegate: a GameObject followed by a
		/// UnityEngine.KeyCode enum value.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIEventListener.KeyCodeDelegate ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIEventListener.KeyCodeDelegate)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIEventListener.KeyCodeDelegate)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1, UnityEngine.KeyCode a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// The KeyCode goes through the same generic pushValue as every other argument.
				LuaObject.pushValue(l,a2);
				ld.pcall(2,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIEventListener.ObjectDelegate, which takes two GameObjects; a1 is the first
		/// Lua argument and a2 the second.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIEventListener.ObjectDelegate ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIEventListener.ObjectDelegate)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIEventListener.ObjectDelegate)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1, UnityEngine.GameObject a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				// The count of 2 matches the two GameObject pushes.
				ld.pcall(2,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIEventListener.VectorDelegate: a GameObject followed by a Vector2.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIEventListener.VectorDelegate ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIEventListener.VectorDelegate)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIEventListener.VectorDelegate)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1, UnityEngine.Vector2 a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				// Two pushes, so a count of 2.
				ld.pcall(2,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIEventListener.VoidDelegate. The name refers to its void result; it still
		/// passes one GameObject to Lua.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIEventListener.VoidDelegate ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIEventListener.VoidDelegate)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIEventListener.VoidDelegate)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// The single GameObject push gives the count of 1.
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIGrid.OnReposition, parameterless and void.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIGrid.OnReposition ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIGrid.OnReposition)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIGrid.OnReposition)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				// Nothing is pushed, so the count is 0.
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIPanel.OnClippingMoved, which passes the UIPanel as its one argument.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIPanel.OnClippingMoved ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIPanel.OnClippingMoved)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIPanel.OnClippingMoved)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UIPanel a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// The count of 1 matches the UIPanel push.
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIPanel.OnGeometryUpdated, parameterless and void.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIPanel.OnGeometryUpdated ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIPanel.OnGeometryUpdated)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIPanel.OnGeometryUpdated)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				// Zero arguments follow pushTry.
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIProgressBar.OnDragFinished, parameterless and void.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIProgressBar.OnDragFinished ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIProgressBar.OnDragFinished)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIProgressBar.OnDragFinished)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				// The count of 0 matches the empty push list.
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIScorllChangingItem.UpdateHandler, type name as written: a Transform
		/// followed by a float.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIScorllChangingItem.UpdateHandler ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIScorllChangingItem.UpdateHandler)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIScorllChangingItem.UpdateHandler)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.Transform a1, System.Single a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				// Two pushes, so a count of 2.
				ld.pcall(2,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIScrollView.OnDragNotification, parameterless and void.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIScrollView.OnDragNotification ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIScrollView.OnDragNotification)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIScrollView.OnDragNotification)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				// Nothing is pushed before this call.
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIWidget.HitCheck: one Vector3 in, a bool out.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIWidget.HitCheck ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIWidget.HitCheck)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIWidget.HitCheck)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.Vector3 a1)=>{
				int error = LuaObject.pushTry(l);
				// The Vector3 is the single argument, giving the count of 1.
				LuaObject.pushValue(l,a1);
				ld.pcall(1,error);
				System.Boolean ret;
				// The bool comes from error+1 and must be read before the trim below. With error
				// at 4, it is read from slot 5 and the stack is then cut to 3.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIWidget.OnDimensionsChanged, parameterless and void.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIWidget.OnDimensionsChanged ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIWidget.OnDimensionsChanged)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIWidget.OnDimensionsChanged)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				// The count of 0 matches the empty push list.
				ld.pcall(0,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to UIWidget.OnPostFillCallback, the widest signature here: a UIWidget, an int
		/// and three BetterList instances, of Vector3, Vector2 and Color32.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out UIWidget.OnPostFillCallback ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (UIWidget.OnPostFillCallback)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(UIWidget.OnPostFillCallback)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UIWidget a1, System.Int32 a2, BetterList<UnityEngine.Vector3> a3, BetterList<UnityEngine.Vector2> a4, BetterList<UnityEngine.Color32> a5)=>{
				int error = LuaObject.pushTry(l);
				// All five values are pushed in parameter order, widget first and the Color32 list
				// last.
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				LuaObject.pushValue(l,a3);
				LuaObject.pushValue(l,a4);
				LuaObject.pushValue(l,a5);
				// The count of 5 must stay in step with the five pushes; adding or removing a push
				// without changing it shifts the Lua arguments.
				ld.pcall(5,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to the closed generic ResMgr.OnAssetLoadedSuccess&lt;GameObject&gt;. Other type
		/// arguments would each need their own overload.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out ResMgr.OnAssetLoadedSuccess<UnityEngine.GameObject> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (ResMgr.OnAssetLoadedSuccess<UnityEngine.GameObject>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(ResMgr.OnAssetLoadedSuccess<UnityEngine.GameObject>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// One GameObject push, so a count of 1.
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Action&lt;BattleV3.BattleInputToLua&gt;, a single-argument void delegate.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Action<BattleV3.BattleInputToLua> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Action<BattleV3.BattleInputToLua>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Action<BattleV3.BattleInputToLua>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(BattleV3.BattleInputToLua a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// The count of 1 matches the one push.
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Action&lt;BattleV3.Instruction&gt;, a single-argument void delegate.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Action<BattleV3.Instruction> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Action<BattleV3.Instruction>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Action<BattleV3.Instruction>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(BattleV3.Instruction a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// One push, so a count of 1.
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Action&lt;EventDelegate&gt;, which passes an EventDelegate object into Lua.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Action<EventDelegate> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Action<EventDelegate>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Action<EventDelegate>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(EventDelegate a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// The count of 1 matches the single push.
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Action&lt;GUIView&gt;, a single-argument void delegate.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Action<GUIView> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Action<GUIView>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Action<GUIView>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(GUIView a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// One push, so a count of 1.
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Action&lt;GUIViewId&gt;, a single-argument void delegate.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Action<GUIViewId> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Action<GUIViewId>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Action<GUIViewId>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(GUIViewId a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// The count of 1 matches the single push.
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Action&lt;object&gt;. Any C# value, boxed or not, reaches Lua through
		/// pushValue's object overload.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Action<System.Object> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Action<System.Object>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Action<System.Object>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(System.Object a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// One push, so a count of 1.
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Action&lt;GameObject&gt;. It is a separate delegate type from the
		/// UIEventListener and ResMgr delegates with the same shape, so it gets its own cast.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Action<UnityEngine.GameObject> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Action<UnityEngine.GameObject>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Action<UnityEngine.GameObject>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.GameObject a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// The count of 1 matches the single push.
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Action&lt;RenderTexture&gt;, a single-argument void delegate.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Action<UnityEngine.RenderTexture> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Action<UnityEngine.RenderTexture>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Action<UnityEngine.RenderTexture>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.RenderTexture a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// One push, so a count of 1.
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Action&lt;int&gt;, a single-argument void delegate.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Action<System.Int32> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Action<System.Int32>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Action<System.Int32>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(System.Int32 a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// The count of 1 matches the single push.
				ld.pcall(1,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Action&lt;int, Dictionary&lt;int, object&gt;&gt;, which hands an int and a
		/// dictionary to Lua.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Action<System.Int32,System.Collections.Generic.Dictionary<System.Int32,System.Object>> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Action<System.Int32,System.Collections.Generic.Dictionary<System.Int32,System.Object>>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Action<System.Int32,System.Collections.Generic.Dictionary<System.Int32,System.Object>>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(System.Int32 a1, System.Collections.Generic.Dictionary<System.Int32,System.Object> a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				// The dictionary is pushed as one value, the second Lua argument; its entries are
				// not pushed one by one here.
				LuaObject.pushValue(l,a2);
				ld.pcall(2,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Action&lt;int, string&gt;, a two-argument void delegate.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Action<System.Int32,System.String> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Action<System.Int32,System.String>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Action<System.Int32,System.String>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(System.Int32 a1, System.String a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				// Two pushes match the count of 2.
				ld.pcall(2,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Comparison&lt;BattleV3.BattleInputToLua&gt;. .NET sort methods treat its int
		/// result as negative, zero or positive to order the two items.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Comparison<BattleV3.BattleInputToLua> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Comparison<BattleV3.BattleInputToLua>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Comparison<BattleV3.BattleInputToLua>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(BattleV3.BattleInputToLua a1, BattleV3.BattleInputToLua a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				ld.pcall(2,error);
				System.Int32 ret;
				// The comparison result is read from error+1 before the stack is trimmed.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Comparison&lt;BattleV3.Instruction&gt;, two items in and an int ordering
		/// result out.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Comparison<BattleV3.Instruction> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Comparison<BattleV3.Instruction>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Comparison<BattleV3.Instruction>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(BattleV3.Instruction a1, BattleV3.Instruction a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				ld.pcall(2,error);
				System.Int32 ret;
				// With error at 9, the result is read from slot 10 and the stack is then cut to 8.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Comparison&lt;EventDelegate&gt;, two items in and an int result out.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Comparison<EventDelegate> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Comparison<EventDelegate>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Comparison<EventDelegate>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(EventDelegate a1, EventDelegate a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				ld.pcall(2,error);
				System.Int32 ret;
				// The int is read before the trim, as in every returning overload.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Comparison&lt;Transform&gt;, two Transforms in and an int result out.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Comparison<UnityEngine.Transform> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Comparison<UnityEngine.Transform>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Comparison<UnityEngine.Transform>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(UnityEngine.Transform a1, UnityEngine.Transform a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				ld.pcall(2,error);
				System.Int32 ret;
				// The int result comes from the slot just above error.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Comparison&lt;int&gt;. Both ints are pushed as Lua arguments, and the int
		/// result decides their order.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Comparison<System.Int32> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Comparison<System.Int32>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Comparison<System.Int32>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(System.Int32 a1, System.Int32 a2)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				ld.pcall(2,error);
				System.Int32 ret;
				// The result is read before settop discards it.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Func&lt;int&gt;, with no arguments and an int result.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Func<System.Int32> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Func<System.Int32>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Func<System.Int32>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=()=>{
				int error = LuaObject.pushTry(l);
				ld.pcall(0,error);
				System.Int32 ret;
				// Even with zero arguments, the result still sits at error+1.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Predicate&lt;BattleV3.BattleInputToLua&gt;. List&lt;T&gt; methods such as
		/// Find and RemoveAll use its bool result to test each item.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Predicate<BattleV3.BattleInputToLua> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Predicate<BattleV3.BattleInputToLua>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Predicate<BattleV3.BattleInputToLua>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(BattleV3.BattleInputToLua a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				ld.pcall(1,error);
				System.Boolean ret;
				// The bool is read from error+1 before the trim.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Predicate&lt;BattleV3.Instruction&gt;, one item in and a bool out.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Predicate<BattleV3.Instruction> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Predicate<BattleV3.Instruction>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Predicate<BattleV3.Instruction>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(BattleV3.Instruction a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				ld.pcall(1,error);
				System.Boolean ret;
				// The bool result is taken from the slot above error.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Predicate&lt;EventDelegate&gt;, one item in and a bool out.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Predicate<EventDelegate> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Predicate<EventDelegate>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Predicate<EventDelegate>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(EventDelegate a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				ld.pcall(1,error);
				System.Boolean ret;
				// The read precedes lua_settop so the result is still on the stack.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Predicate&lt;int&gt;, one int in and a bool out.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out System.Predicate<System.Int32> ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (System.Predicate<System.Int32>)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(System.Predicate<System.Int32>)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(System.Int32 a1)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				ld.pcall(1,error);
				System.Boolean ret;
				// With error at 2, the bool is read from slot 3 and the stack is then cut to 1.
				LuaObject.checkType(l,error+1,out ret);
				LuaDLL.lua_settop(l,error-1);
				return ret;
			};
			ld.d=ua;
			return all;
		}

		/// <summary>
		/// Converts to Unity's Application.AdvertisingIdentifierCallback, which passes a string, a
		/// bool and a string.
		/// </summary>
		internal static int checkDelegate (System.IntPtr l, int p,out Application.AdvertisingIdentifierCallback ua)
		{
			LuaDelegate ld;
			int all = LuaObject.extractFunction (l, p);
			if (LuaDLL.lua_isnil (l, p)) {
				ua = null;
				return all;
			} else if (LuaDLL.lua_isuserdata (l, p) == 1) {
				ua = (Application.AdvertisingIdentifierCallback)LuaObject.checkObj (l, p);
				return all;
			}
			LuaObject.checkType(l,-1,out ld);
			if(ld.d!=null)
			{
				ua=(Application.AdvertisingIdentifierCallback)ld.d;
				return all;
			}
			LuaDLL.lua_pop(l,1);	
			l=LuaState.get(l).L;
			ua=(System.String a1, System.Boolean a2, System.String a3)=>{
				int error = LuaObject.pushTry(l);
				LuaObject.pushValue(l,a1);
				LuaObject.pushValue(l,a2);
				LuaObject.pushValue(l,a3);
				// Three pushes, in parameter order, match the count of 3.
				ld.pcall(3,error);
				LuaDLL.lua_settop(l,error-1);
			};
			ld.d=ua;
			return all;
		}
	}
}
