/*
 * Exposes a GUIMgr component to SLua scripts: each static wrapper reads its arguments from the Lua
 * stack, calls the matching GUIMgr member, and pushes the outcome back, while reg builds the Lua
 * type table that maps script-visible names to these wrappers. Every wrapper follows one protocol:
 * the receiver sits at stack index 1, arguments start at index 2, a true flag is pushed first to
 * mark success, any return value follows it, and the returned integer tells Lua how many values
 * were pushed. Exceptions are caught inside each wrapper and handed to error. reg must run against
 * a Lua state before any of these names exist for scripts.
 */
using SLua;
/// <summary>
/// Binding class for GUIMgr. It keeps no state, so every member is static and each call works on
/// whichever GUIMgr instance the script supplies as the receiver.
/// </summary>
public class Lua_GUIMgr : SLua.LuaObject {
 public Lua_GUIMgr() {}
 /// <summary>
 /// The callback attribute lets ahead-of-time compiled builds pass this static method to native Lua
 /// as a function pointer; every wrapper below carries it for the same reason.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int RegisterView(System.IntPtr l) {
  try {
   // checkSelf takes the object at stack index 1, so scripts must use colon syntax, as in
   // mgr:RegisterView(info), for the receiver to land there; if index 1 holds anything that is not
   // a GUIMgr the cast throws and the catch below reports it.
   GUIMgr self = (GUIMgr)checkSelf(l);
   GUIMgr.GUIViewInfo a1;
   // The view info comes from index 2, the first slot after the receiver; its type must match
   // GUIMgr.GUIViewInfo or checkType throws.
   checkType<GUIMgr.GUIViewInfo>(l, 2, out a1);
   self.RegisterView(a1);
   // Success is signalled by pushing true before any results; returning 1 tells Lua that only this
   // flag was pushed, because RegisterView itself returns nothing.
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   // The catch keeps managed exceptions from unwinding through the native Lua interpreter; error
   // reports the exception to the calling script and its return value is the count of values it
   // pushed.
   return error(l, e);
  }
 }
 /// <summary>
 /// Coroutine form of adding a subview: the six inputs occupy indexes 2 to 7 and the IEnumerator
 /// produced by GUIMgr is handed back as the second result.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int AddSubviewCoroutine(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   GUIView a1;
   // The parent view is read from index 2; the GameObject from index 3 follows it, so argument
   // order in the Lua call must match these indexes exactly.
   checkType<GUIView>(l, 2, out a1);
   UnityEngine.GameObject a2;
   checkType<UnityEngine.GameObject>(l, 3, out a2);
   GUIViewId a3;
   // checkEnum converts the Lua value at index 4 into a GUIViewId.
   checkEnum<GUIViewId>(l, 4, out a3);
   UnityEngine.Vector3 a4;
   // The non-generic checkType overload reads a Vector3 from index 5.
   checkType(l, 5, out a4);
   System.Action<GUIView> a5;
   // checkDelegate wraps the Lua function at index 6 as an Action<GUIView>, so GUIMgr can invoke
   // the script callback later with the view it created.
   LuaDelegation.checkDelegate(l, 6, out a5);
   object[] a6;
   // checkParams collects every value from index 7 up to the top of the stack into one object
   // array; for mgr:AddSubviewCoroutine(p, go, id, pos, cb, "a", 2) the values at indexes 7 and 8
   // become a two-element array.
   checkParams<object>(l, 7, out a6);
   // The wrapper does not step the returned enumerator; it only pushes it, so running or yielding
   // it is left to the script that receives it.
   System.Collections.IEnumerator ret = self.AddSubviewCoroutine(a1, a2, a3, a4, a5, a6);
   pushValue(l, true);
   pushValue(l, ret);
   // Two values come back: the success flag, then the enumerator.
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Takes the same six inputs in the same stack slots as AddSubviewCoroutine; the difference is
 /// that GUIMgr.AddSubview returns nothing, so only the flag is pushed.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int AddSubview(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   GUIView a1;
   checkType<GUIView>(l, 2, out a1);
   UnityEngine.GameObject a2;
   checkType<UnityEngine.GameObject>(l, 3, out a2);
   GUIViewId a3;
   checkEnum<GUIViewId>(l, 4, out a3);
   UnityEngine.Vector3 a4;
   checkType(l, 5, out a4);
   System.Action<GUIView> a5;
   LuaDelegation.checkDelegate(l, 6, out a5);
   object[] a6;
   // As in the coroutine form, trailing arguments from index 7 onward are gathered into the params
   // array passed last.
   checkParams<object>(l, 7, out a6);
   self.AddSubview(a1, a2, a3, a4, a5, a6);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Removes one subview: the parent view from index 2, the id from index 3, and a completion
 /// callback from index 4.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int RmvSubview(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   GUIView a1;
   checkType<GUIView>(l, 2, out a1);
   GUIViewId a2;
   checkEnum<GUIViewId>(l, 3, out a2);
   System.Action<GUIViewId> a3;
   // The callback here is typed Action<GUIViewId>, not the Action<GUIView> used when adding, so
   // the Lua function will receive a view id rather than a view.
   LuaDelegation.checkDelegate(l, 4, out a3);
   self.RmvSubview(a1, a2, a3);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Removes all subviews of the view at index 2; the bool at index 3 is passed through to GUIMgr
 /// unchanged.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int RmvAllSubviews(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   GUIView a1;
   checkType<GUIView>(l, 2, out a1);
   bool a2;
   // The non-generic checkType overload reads index 3 as a boolean.
   checkType(l, 3, out a2);
   self.RmvAllSubviews(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// One-argument coroutine counterpart of RmvAllSubviews: it takes no bool and returns the GUIMgr
 /// enumerator as the second result without stepping it.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int RmvAllSubviewsCoroutine(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   GUIView a1;
   checkType<GUIView>(l, 2, out a1);
   System.Collections.IEnumerator ret = self.RmvAllSubviewsCoroutine(a1);
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Takes nothing beyond the receiver and pushes only the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int RmAllMediators(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.RmAllMediators();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Looks up a dialog description by id; the id at index 2 is read as a GUIDialogId enum value.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int QueryDialogInfo(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   GUIDialogId a1;
   checkEnum<GUIDialogId>(l, 2, out a1);
   // The GUIDialogInfo object returned by GUIMgr is pushed as is, so the script receives it as the
   // second value after true.
   GUIMgr.GUIDialogInfo ret = self.QueryDialogInfo(a1);
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Pushes the whole dialog list as one value, not spread into separate Lua results, so the script
 /// gets (true, list).
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int GetDialogs(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   System.Collections.Generic.List<GUIMgr.GUIDialogItem> ret = self.GetDialogs();
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Returns the current dialog item as the second result; the receiver is the only input.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int GetCurrentDialog(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   GUIMgr.GUIDialogItem ret = self.GetCurrentDialog();
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Like GetCurrentDialog, but selects the dialog item by the GUIDialogId read from index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int GetDialog(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   GUIDialogId a1;
   checkEnum<GUIDialogId>(l, 2, out a1);
   GUIMgr.GUIDialogItem ret = self.GetDialog(a1);
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// The script receives two values: true for a completed call, then the boolean answer from GUIMgr;
 /// the two must not be confused, since the first is always true on this path.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int IsAnyDialogShowing(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   bool ret = self.IsAnyDialogShowing();
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Registers a dialog template whose info object is read from index 2 and must be a
 /// GUIMgr.GUIDialogTemplateInfo.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int RegisterDialogTemplate(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   GUIMgr.GUIDialogTemplateInfo a1;
   checkType<GUIMgr.GUIDialogTemplateInfo>(l, 2, out a1);
   self.RegisterDialogTemplate(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Registers a single dialog from the GUIDialogInfo at index 2; QueryDialogInfo reads these
 /// descriptions back by id.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int RegisterDialog(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   GUIMgr.GUIDialogInfo a1;
   checkType<GUIMgr.GUIDialogInfo>(l, 2, out a1);
   self.RegisterDialog(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Opens a dialog with five inputs at indexes 2 to 6: the dialog id, a payload, two enumerators
 /// and a wait option.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int OpenDialog(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   GUIDialogId a1;
   checkEnum<GUIDialogId>(l, 2, out a1);
   object a2;
   // checkType<object> accepts a value of any type at index 3 as the dialog payload, which GUIMgr
   // receives untyped.
   checkType<object>(l, 3, out a2);
   System.Collections.IEnumerator a3;
   // Both enumerator arguments, at indexes 4 and 5, are passed to GUIMgr unchanged; this wrapper
   // never steps them.
   checkType<System.Collections.IEnumerator>(l, 4, out a3);
   System.Collections.IEnumerator a4;
   checkType<System.Collections.IEnumerator>(l, 5, out a4);
   GUIMgr.GUIDialogWaitOption a5;
   // The wait option is read as a GUIMgr.GUIDialogWaitOption enum from index 6, the last argument.
   checkEnum<GUIMgr.GUIDialogWaitOption>(l, 6, out a5);
   self.OpenDialog(a1, a2, a3, a4, a5);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// GUIMgr offers two CloseDialog overloads and Lua calls carry no static types, so this wrapper
 /// picks one by counting the values on the stack.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int CloseDialog(System.IntPtr l) {
  try {
   // lua_gettop returns the index of the top element, which counts the receiver at index 1 as well
   // as the arguments.
   int argc = LuaInterface.LuaDLL.lua_gettop(l);
   // A top of 2 is the receiver plus one argument, as in mgr:CloseDialog(request), so the
   // close-request overload is used.
   if(argc==2){
    GUIMgr self = (GUIMgr)checkSelf(l);
    GUIMgr.GUIDialogCloseRequest a1;
    checkType<GUIMgr.GUIDialogCloseRequest>(l, 2, out a1);
    self.CloseDialog(a1);
    pushValue(l, true);
    return 1;
   }
   else if(argc==4){
    GUIMgr self = (GUIMgr)checkSelf(l);
    GUIDialogId a1;
    checkEnum<GUIDialogId>(l, 2, out a1);
    System.Action a2;
    // The Lua function at index 3 becomes a plain Action with no parameters.
    LuaDelegation.checkDelegate(l, 3, out a2);
    GUIMgr.GUIDialogWaitOption a3;
    checkEnum<GUIMgr.GUIDialogWaitOption>(l, 4, out a3);
    self.CloseDialog(a1, a2, a3);
    pushValue(l, true);
    return 1;
   }
   else{
    // Unmatched argument counts do not throw: the wrapper pushes false and a message string and
    // returns 2, so the script receives a failure result instead of an exception.
    pushValue(l, false);
    LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
    return 2;
   }
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Closes every dialog; the Lua function at index 2 becomes the Action passed to GUIMgr.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int CloseAllDialogs(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   System.Action a1;
   LuaDelegation.checkDelegate(l, 2, out a1);
   self.CloseAllDialogs(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Opens a confirmation with the text read from index 2 and the Lua callback from index 3 wrapped
 /// as an Action.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int OpenConfirmation(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   string a1;
   checkType(l, 2, out a1);
   System.Action a2;
   LuaDelegation.checkDelegate(l, 3, out a2);
   self.OpenConfirmation(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls GUIMgr with no arguments and reports success only.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int OpenGoldNotEnough(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.OpenGoldNotEnough();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Returns GUIMgr's current sorting order as an int in the second result slot.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int CurrentSortingOrder(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   int ret = self.CurrentSortingOrder();
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Same shape as CurrentSortingOrder, returning the value from CurrentTopSortingOrder.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int CurrentTopSortingOrder(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   int ret = self.CurrentTopSortingOrder();
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Same shape again, returning the int from CurrentUpperOfToasterOrder.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int CurrentUpperOfToasterOrder(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   int ret = self.CurrentUpperOfToasterOrder();
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Converts a position: a Vector2 read from index 2 goes in and the Vector2 computed by GUIMgr
 /// comes back as the second result.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int LogicPosToPixelPos(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UnityEngine.Vector2 a1;
   checkType(l, 2, out a1);
   UnityEngine.Vector2 ret = self.LogicPosToPixelPos(a1);
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Switches chrome with three inputs: the ChromeType enum at index 2, a callback at index 3 and a
 /// bool at index 4.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int SwitchChrome(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   Chrome.ChromeType a1;
   checkEnum<Chrome.ChromeType>(l, 2, out a1);
   System.Action a2;
   LuaDelegation.checkDelegate(l, 3, out a2);
   bool a3;
   checkType(l, 4, out a3);
   self.SwitchChrome(a1, a2, a3);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls ContinueLoadChrome with no arguments and reports success only.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int ContinueLoadChrome(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.ContinueLoadChrome();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Pushes (true, answer), where the answer is the bool from IsCityInfoOpen.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int IsCityInfoOpen(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   bool ret = self.IsCityInfoOpen();
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Pushes (true, answer), where the answer is the bool from Is3DTouchEnabled.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int Is3DTouchEnabled(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   bool ret = self.Is3DTouchEnabled();
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Passes the FTETriggerBaseTask object at index 2 to GUIMgr; a value of another type makes
 /// checkType throw into the catch.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int SetNowFte(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   FTETriggerBaseTask a1;
   checkType<FTETriggerBaseTask>(l, 2, out a1);
   self.SetNowFte(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls ClearNowFte with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int ClearNowFte(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.ClearNowFte();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Passes the bool at index 2 to CreateFTE.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int CreateFTE(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   bool a1;
   checkType(l, 2, out a1);
   self.CreateFTE(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls DestroyFTE with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int DestroyFTE(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.DestroyFTE();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls StopTriggerFTE with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int StopTriggerFTE(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.StopTriggerFTE();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Passes the bool at index 2 to ShowScreenLoading.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int ShowScreenLoading(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   bool a1;
   checkType(l, 2, out a1);
   self.ShowScreenLoading(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls HideCurrentSceneSwitcherImmediately with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int HideCurrentSceneSwitcherImmediately(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.HideCurrentSceneSwitcherImmediately();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Reads a SceneSwitcherType at index 2 and a bool at index 3; ShowSceneSwitcherWithoutYield below
 /// reads the same inputs from the same slots and differs only in which GUIMgr method it calls.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int ShowSceneSwitcher(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   SceneSwitcher.SceneSwitcherType a1;
   checkEnum<SceneSwitcher.SceneSwitcherType>(l, 2, out a1);
   bool a2;
   checkType(l, 3, out a2);
   self.ShowSceneSwitcher(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Same inputs as ShowSceneSwitcher, forwarded to ShowSceneSwitcherWithoutYield.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int ShowSceneSwitcherWithoutYield(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   SceneSwitcher.SceneSwitcherType a1;
   checkEnum<SceneSwitcher.SceneSwitcherType>(l, 2, out a1);
   bool a2;
   checkType(l, 3, out a2);
   self.ShowSceneSwitcherWithoutYield(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls HideSwitcher with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int HideSwitcher(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.HideSwitcher();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Shows a text toaster from three inputs: the text at index 2, a float at index 3 and a bool at
 /// index 4.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int ShowTextToaster(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   string a1;
   checkType(l, 2, out a1);
   float a2;
   checkType(l, 3, out a2);
   bool a3;
   checkType(l, 4, out a3);
   self.ShowTextToaster(a1, a2, a3);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Shows a toaster described by the Toaster.ToasterInfo at index 2, with a bool at index 3 passed
 /// through.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int ShowToaster(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   Toaster.ToasterInfo a1;
   checkType<Toaster.ToasterInfo>(l, 2, out a1);
   bool a2;
   checkType(l, 3, out a2);
   self.ShowToaster(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Takes only the ToasterInfo at index 2, with no bool, and forwards it to ShowQuestRewardToaster.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int ShowQuestRewardToaster(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   Toaster.ToasterInfo a1;
   checkType<Toaster.ToasterInfo>(l, 2, out a1);
   self.ShowQuestRewardToaster(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Pushes (true, answer), where the answer is the bool from IsShowQuestToaster.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int IsShowQuestToaster(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   bool ret = self.IsShowQuestToaster();
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls HoldMouseEnabled with no arguments; ReleaseMouseEnabled below is its counterpart and has
 /// the same shape.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int HoldMouseEnabled(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.HoldMouseEnabled();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls ReleaseMouseEnabled with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int ReleaseMouseEnabled(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.ReleaseMouseEnabled();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Takes an enumerator from index 2 and returns the enumerator GUIMgr builds from it; neither one
 /// is stepped here.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int ExecMouseDisabledTask(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   System.Collections.IEnumerator a1;
   checkType<System.Collections.IEnumerator>(l, 2, out a1);
   System.Collections.IEnumerator ret = self.ExecMouseDisabledTask(a1);
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Passes the GameObject at index 2 to SetCustomCursor.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int SetCustomCursor(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UnityEngine.GameObject a1;
   checkType<UnityEngine.GameObject>(l, 2, out a1);
   self.SetCustomCursor(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls ClearCustomCursor with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int ClearCustomCursor(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.ClearCustomCursor();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Registers a DragDropController for the DragType read from index 2; the controller object comes
 /// from index 3.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int RegisterDragController(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   DragDropController a2;
   checkType<DragDropController>(l, 3, out a2);
   self.RegisterDragController(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Adds a draggable under the DragType at index 2; checkType&lt;IDraggable&gt; requires the value
 /// at index 3 to be an object implementing that interface, or it throws into the catch.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int AddDraggable(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   IDraggable a2;
   checkType<IDraggable>(l, 3, out a2);
   self.AddDraggable(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Mirror of AddDraggable, reading the same two slots and forwarding them to RmvDraggable.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int RmvDraggable(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   IDraggable a2;
   checkType<IDraggable>(l, 3, out a2);
   self.RmvDraggable(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Adds a droppable; the value at index 3 must implement IDroppable.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int AddDropable(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   IDroppable a2;
   checkType<IDroppable>(l, 3, out a2);
   self.AddDropable(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Mirror of AddDropable, forwarding the same two slots to RmvDropable.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int RmvDropable(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   IDroppable a2;
   checkType<IDroppable>(l, 3, out a2);
   self.RmvDropable(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Adds a drag listener for a DragType; the Lua function at index 3 is wrapped as a
 /// NotifyDraggedHandler delegate.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int AddDragListener(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   DragDropController.NotifyDraggedHandler a2;
   LuaDelegation.checkDelegate(l, 3, out a2);
   self.AddDragListener(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Same inputs as AddDragListener, forwarded to RmvDragListener; the function at index 3 is
 /// converted to a delegate again here.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int RmvDragListener(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   DragDropController.NotifyDraggedHandler a2;
   LuaDelegation.checkDelegate(l, 3, out a2);
   self.RmvDragListener(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Adds a drop listener; the Lua function at index 3 is wrapped as a NotifyDroppedHandler.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int AddDropListener(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   DragDropController.NotifyDroppedHandler a2;
   LuaDelegation.checkDelegate(l, 3, out a2);
   self.AddDropListener(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Same inputs as AddDropListener, forwarded to RmvDropListener.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int RmvDropListener(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   DragDropController.NotifyDroppedHandler a2;
   LuaDelegation.checkDelegate(l, 3, out a2);
   self.RmvDropListener(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Adds a lock listener; the Lua function at index 3 is wrapped as a NotifyLockHandler.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int AddLockListener(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   DragDropController.NotifyLockHandler a2;
   LuaDelegation.checkDelegate(l, 3, out a2);
   self.AddLockListener(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Same inputs as AddLockListener, forwarded to RmvLockListener.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int RmvLockListener(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   DragDropController.NotifyLockHandler a2;
   LuaDelegation.checkDelegate(l, 3, out a2);
   self.RmvLockListener(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Clears the drag controller for the DragType at index 2, the only argument.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int ClearDragController(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   self.ClearDragController(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Locks the drag controller for the DragType at index 2; UnlockDragController below takes the
 /// same single argument.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int LockDragController(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   self.LockDragController(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Unlocks the drag controller for the DragType at index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int UnlockDragController(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   DragDropController.DragType a1;
   checkEnum<DragDropController.DragType>(l, 2, out a1);
   self.UnlockDragController(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls UpdateBattleUI with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int UpdateBattleUI(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.UpdateBattleUI();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Returns the enumerator from InitHUD as the second result without stepping it.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int InitHUD(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   System.Collections.IEnumerator ret = self.InitHUD();
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Triggers a single click from three inputs: a SingleClickTriggerType at index 2, a callback at
 /// index 3 wrapped as an Action, and a float at index 4.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int TriggerSingleClick(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   GUIMgr.SingleClickTriggerType a1;
   checkEnum<GUIMgr.SingleClickTriggerType>(l, 2, out a1);
   System.Action a2;
   LuaDelegation.checkDelegate(l, 3, out a2);
   float a3;
   checkType(l, 4, out a3);
   self.TriggerSingleClick(a1, a2, a3);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Passes the float at index 2 to SetClickFrequencyLimitation.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int SetClickFrequencyLimitation(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   float a1;
   checkType(l, 2, out a1);
   self.SetClickFrequencyLimitation(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Accepts a value of any type at index 2 and forwards it untyped to OpenStreamDoubleConfirm.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int OpenStreamDoubleConfirm(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   object a1;
   checkType<object>(l, 2, out a1);
   self.OpenStreamDoubleConfirm(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls DestoryStreamDoubleConfirm with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int DestoryStreamDoubleConfirm(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.DestoryStreamDoubleConfirm();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Reads text from index 2 and a callback from index 3, the same shape as OpenConfirmation, and
 /// forwards both to OpenStreamConfirm.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int OpenStreamConfirm(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   string a1;
   checkType(l, 2, out a1);
   System.Action a2;
   LuaDelegation.checkDelegate(l, 3, out a2);
   self.OpenStreamConfirm(a1, a2);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls DestoryStreamConfirm with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int DestoryStreamConfirm(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.DestoryStreamConfirm();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls DestoryLoginView with no arguments; OpenLoginView below is its counterpart.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int DestoryLoginView(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.DestoryLoginView();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls OpenLoginView with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int OpenLoginView(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.OpenLoginView();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// The Lua function at index 2 is wrapped as an Action&lt;RenderTexture&gt;, so the script
 /// callback receives the captured texture when GUIMgr invokes it.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int CaptureScreenShot(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   System.Action<UnityEngine.RenderTexture> a1;
   LuaDelegation.checkDelegate(l, 2, out a1);
   self.CaptureScreenShot(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int IsShouldPopComment(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.IsShouldPopComment();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Returns the enumerator from PopCommentDialog as the second result without stepping it.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int PopCommentDialog(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   System.Collections.IEnumerator ret = self.PopCommentDialog();
   pushValue(l, true);
   pushValue(l, ret);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls CheckPopCommentWhenLevelUp with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int CheckPopCommentWhenLevelUp(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.CheckPopCommentWhenLevelUp();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Passes the bool at index 2 to SetNeedWaitSomething.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int SetNeedWaitSomething(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   bool a1;
   checkType(l, 2, out a1);
   self.SetNeedWaitSomething(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Passes the bool at index 2 to SetPlayerLevelup.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int SetPlayerLevelup(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   bool a1;
   checkType(l, 2, out a1);
   self.SetPlayerLevelup(a1);
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls PopUpReBuildCityDialog with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int PopUpReBuildCityDialog(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.PopUpReBuildCityDialog();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls SetShowedOffLineReward with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int SetShowedOffLineReward(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.SetShowedOffLineReward();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Calls CheckPopupTipDialog with no arguments.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int CheckPopupTipDialog(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   self.CheckPopupTipDialog();
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Static getter: it never calls checkSelf because it reads GUIMgr.KEY_CACHE_VERSION directly, so
 /// it needs no instance and reg registers it with the static flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_KEY_CACHE_VERSION(System.IntPtr l) {
  try {
   pushValue(l, true);
   // The static value is pushed after the success flag, giving (true, value).
   pushValue(l, GUIMgr.KEY_CACHE_VERSION);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Static getter like the one above, reading GUIMgr.KEY_LAST_POP_TIME.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_KEY_LAST_POP_TIME(System.IntPtr l) {
  try {
   pushValue(l, true);
   pushValue(l, GUIMgr.KEY_LAST_POP_TIME);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Static getter reading GUIMgr.KEY_IS_POSITIVE_COMMENT.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_KEY_IS_POSITIVE_COMMENT(System.IntPtr l) {
  try {
   pushValue(l, true);
   pushValue(l, GUIMgr.KEY_IS_POSITIVE_COMMENT);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Static getter reading GUIMgr.KEY_HAS_MOVECITY_MIDDLEAREA.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_KEY_HAS_MOVECITY_MIDDLEAREA(System.IntPtr l) {
  try {
   pushValue(l, true);
   pushValue(l, GUIMgr.KEY_HAS_MOVECITY_MIDDLEAREA);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Static getter reading GUIMgr.KEY_FIRST_OUTCITY_CREATED.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_KEY_FIRST_OUTCITY_CREATED(System.IntPtr l) {
  try {
   pushValue(l, true);
   pushValue(l, GUIMgr.KEY_FIRST_OUTCITY_CREATED);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Static getter reading GUIMgr.KEY_HAS_LOOKED_FIRST_PVP.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_KEY_HAS_LOOKED_FIRST_PVP(System.IntPtr l) {
  try {
   pushValue(l, true);
   pushValue(l, GUIMgr.KEY_HAS_LOOKED_FIRST_PVP);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Static getter for kEnablePrintClickUiName, which is also the only static member given a setter.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_kEnablePrintClickUiName(System.IntPtr l) {
  try {
   pushValue(l, true);
   pushValue(l, GUIMgr.kEnablePrintClickUiName);
   return 2;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_kEnablePrintClickUiName(System.IntPtr l) {
  try {
   bool v;
   // The new value is read from index 2; there is no receiver lookup because the field is static.
   checkType(l,2,out v);
   // Writing the static field changes it for the whole process, not for a single GUIMgr instance.
   GUIMgr.kEnablePrintClickUiName=v;
   pushValue(l, true);
   return 1;
  }
  catch (System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Instance getter: the receiver from index 1 supplies currentCamera, which is pushed after true.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_currentCamera(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.currentCamera);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Instance setter: the receiver is at index 1 and the new value at index 2; the value must be a
 /// UICamera or checkType throws.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_currentCamera(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UICamera v;
   checkType<UICamera>(l,2,out v);
   // Assigns the field directly, so the next get_currentCamera call returns this value.
   self.currentCamera=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Pushes the receiver's uiroot after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_uiroot(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.uiroot);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Replaces uiroot with the UIRoot read from index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_uiroot(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UIRoot v;
   checkType<UIRoot>(l,2,out v);
   self.uiroot=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Pushes the receiver's defaultFont after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_defaultFont(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.defaultFont);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Replaces defaultFont with the UnityEngine.Font read from index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_defaultFont(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UnityEngine.Font v;
   checkType<UnityEngine.Font>(l,2,out v);
   self.defaultFont=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Pushes the receiver's hideAllUIButton after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_hideAllUIButton(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.hideAllUIButton);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Replaces hideAllUIButton with the UIButton read from index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_hideAllUIButton(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UIButton v;
   checkType<UIButton>(l,2,out v);
   self.hideAllUIButton=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Pushes the receiver's uiContainer GameObject after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_uiContainer(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.uiContainer);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Replaces uiContainer with the GameObject at index 2; the setters that follow, up to hudRoot,
 /// have the same shape apart from chrome, which takes a Chrome.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_uiContainer(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UnityEngine.GameObject v;
   checkType<UnityEngine.GameObject>(l,2,out v);
   self.uiContainer=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Pushes the receiver's screenLoading GameObject after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_screenLoading(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.screenLoading);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Replaces screenLoading with the GameObject at index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_screenLoading(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UnityEngine.GameObject v;
   checkType<UnityEngine.GameObject>(l,2,out v);
   self.screenLoading=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Pushes the receiver's sceneSwitcher GameObject after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_sceneSwitcher(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.sceneSwitcher);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Replaces sceneSwitcher with the GameObject at index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_sceneSwitcher(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UnityEngine.GameObject v;
   checkType<UnityEngine.GameObject>(l,2,out v);
   self.sceneSwitcher=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Pushes the receiver's toaster GameObject after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_toaster(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.toaster);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Replaces toaster with the GameObject at index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_toaster(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UnityEngine.GameObject v;
   checkType<UnityEngine.GameObject>(l,2,out v);
   self.toaster=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Pushes the receiver's toasterBlockedMask after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_toasterBlockedMask(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.toasterBlockedMask);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Replaces toasterBlockedMask with the GameObject at index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_toasterBlockedMask(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UnityEngine.GameObject v;
   checkType<UnityEngine.GameObject>(l,2,out v);
   self.toasterBlockedMask=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Pushes the receiver's toasterReword after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_toasterReword(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.toasterReword);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Replaces toasterReword with the GameObject at index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_toasterReword(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UnityEngine.GameObject v;
   checkType<UnityEngine.GameObject>(l,2,out v);
   self.toasterReword=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Pushes the receiver's toasterRewordBlockedMask after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_toasterRewordBlockedMask(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.toasterRewordBlockedMask);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Replaces toasterRewordBlockedMask with the GameObject at index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_toasterRewordBlockedMask(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UnityEngine.GameObject v;
   checkType<UnityEngine.GameObject>(l,2,out v);
   self.toasterRewordBlockedMask=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Pushes the receiver's chrome after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_chrome(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.chrome);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Unlike its GameObject neighbours, this setter requires a Chrome component at index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_chrome(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   Chrome v;
   checkType<Chrome>(l,2,out v);
   self.chrome=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Pushes the receiver's cursorRoot after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_cursorRoot(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.cursorRoot);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Replaces cursorRoot with the GameObject at index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_cursorRoot(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UnityEngine.GameObject v;
   checkType<UnityEngine.GameObject>(l,2,out v);
   self.cursorRoot=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Pushes the receiver's hudRoot after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_hudRoot(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.hudRoot);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Replaces hudRoot with the GameObject at index 2.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_hudRoot(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   UnityEngine.GameObject v;
   checkType<UnityEngine.GameObject>(l,2,out v);
   self.hudRoot=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Setter for the CitySceneLoadedHandler delegate; there is no matching getter, so scripts can
 /// only assign, add or remove handlers and never read the current one.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_CitySceneLoadedHandler(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   System.Action v;
   // Besides wrapping the Lua function at index 2 as an Action, checkDelegate returns an op code
   // that picks how the delegate is applied.
   int op=LuaDelegation.checkDelegate(l,2,out v);
   // Op 0 replaces every existing handler with this one, op 1 combines it with them, and op 2
   // removes it.
   if(op==0) self.CitySceneLoadedHandler=v;
   else if(op==1) self.CitySceneLoadedHandler+=v;
   else if(op==2) self.CitySceneLoadedHandler-=v;
   // An op outside 0 to 2 changes nothing, yet success is still reported.
   pushValue(l,true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l, e);
  }
 }
 /// <summary>
 /// Read-only from Lua: only a getter exists, and reg registers MainChrome with a null setter.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_MainChrome(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.MainChrome);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Read-only value pushed after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_ScreenSize(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.ScreenSize);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Read-only value pushed after the success flag.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_ScreenPixelSize(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.ScreenPixelSize);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// MouseEnabled can be read and written; reads push the receiver's current value.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_MouseEnabled(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.MouseEnabled);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_MouseEnabled(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   bool v;
   // The new boolean comes from index 2 and is assigned through the receiver's MouseEnabled
   // member.
   checkType(l,2,out v);
   self.MouseEnabled=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// BlurEnabled can be read and written; reads push the receiver's current value.
 /// </summary>
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int get_BlurEnabled(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   pushValue(l,true);
   pushValue(l, self.BlurEnabled);
   return 2;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
 public static int set_BlurEnabled(System.IntPtr l) {
  try {
   GUIMgr self = (GUIMgr)checkSelf(l);
   bool v;
   // The new boolean comes from index 2 and is assigned through the receiver's BlurEnabled member.
   checkType(l,2,out v);
   self.BlurEnabled=v;
   pushValue(l, true);
   return 1;
  }
  catch(System.Exception e) {
   return error(l,e);
  }
 }
 /// <summary>
 /// Builds the Lua-side description of GUIMgr; it must run once against a Lua state before scripts
 /// can call any wrapper in this class.
 /// </summary>
 static public void reg(System.IntPtr l) {
  // getTypeTable opens the table named GUIMgr; the addMember calls that follow fill it and
  // createTypeMetatable closes it, so this order has to be kept.
  getTypeTable(l,"GUIMgr");
  // Method registrations take only the wrapper; each of these entries is a callable member of the
  // GUIMgr table.
  addMember(l, RegisterView);
  addMember(l, AddSubviewCoroutine);
  addMember(l, AddSubview);
  addMember(l, RmvSubview);
  addMember(l, RmvAllSubviews);
  addMember(l, RmvAllSubviewsCoroutine);
  addMember(l, RmAllMediators);
  addMember(l, QueryDialogInfo);
  addMember(l, GetDialogs);
  addMember(l, GetCurrentDialog);
  addMember(l, GetDialog);
  addMember(l, IsAnyDialogShowing);
  addMember(l, RegisterDialogTemplate);
  addMember(l, RegisterDialog);
  addMember(l, OpenDialog);
  addMember(l, CloseDialog);
  addMember(l, CloseAllDialogs);
  addMember(l, OpenConfirmation);
  addMember(l, OpenGoldNotEnough);
  addMember(l, CurrentSortingOrder);
  addMember(l, CurrentTopSortingOrder);
  addMember(l, CurrentUpperOfToasterOrder);
  addMember(l, LogicPosToPixelPos);
  addMember(l, SwitchChrome);
  addMember(l, ContinueLoadChrome);
  addMember(l, IsCityInfoOpen);
  addMember(l, Is3DTouchEnabled);
  addMember(l, SetNowFte);
  addMember(l, ClearNowFte);
  addMember(l, CreateFTE);
  addMember(l, DestroyFTE);
  addMember(l, StopTriggerFTE);
  addMember(l, ShowScreenLoading);
  addMember(l, HideCurrentSceneSwitcherImmediately);
  addMember(l, ShowSceneSwitcher);
  addMember(l, ShowSceneSwitcherWithoutYield);
  addMember(l, HideSwitcher);
  addMember(l, ShowTextToaster);
  addMember(l, ShowToaster);
  addMember(l, ShowQuestRewardToaster);
  addMember(l, IsShowQuestToaster);
  addMember(l, HoldMouseEnabled);
  addMember(l, ReleaseMouseEnabled);
  addMember(l, ExecMouseDisabledTask);
  addMember(l, SetCustomCursor);
  addMember(l, ClearCustomCursor);
  addMember(l, RegisterDragController);
  addMember(l, AddDraggable);
  addMember(l, RmvDraggable);
  addMember(l, AddDropable);
  addMember(l, RmvDropable);
  addMember(l, AddDragListener);
  addMember(l, RmvDragListener);
  addMember(l, AddDropListener);
  addMember(l, RmvDropListener);
  addMember(l, AddLockListener);
  addMember(l, RmvLockListener);
  addMember(l, ClearDragController);
  addMember(l, LockDragController);
  addMember(l, UnlockDragController);
  addMember(l, UpdateBattleUI);
  addMember(l, InitHUD);
  addMember(l, TriggerSingleClick);
  addMember(l, SetClickFrequencyLimitation);
  addMember(l, OpenStreamDoubleConfirm);
  addMember(l, DestoryStreamDoubleConfirm);
  addMember(l, OpenStreamConfirm);
  addMember(l, DestoryStreamConfirm);
  addMember(l, DestoryLoginView);
  addMember(l, OpenLoginView);
  addMember(l, CaptureScreenShot);
  addMember(l, IsShouldPopComment);
  addMember(l, PopCommentDialog);
  addMember(l, CheckPopCommentWhenLevelUp);
  addMember(l, SetNeedWaitSomething);
  addMember(l, SetPlayerLevelup);
  addMember(l, PopUpReBuildCityDialog);
  addMember(l, SetShowedOffLineReward);
  addMember(l, CheckPopupTipDialog);
  // Property entries give a name, a getter, a setter and a flag: false here marks static members
  // read from GUIMgr itself, and the null setter makes the name read-only from Lua.
  addMember(l,"KEY_CACHE_VERSION",get_KEY_CACHE_VERSION,null,false);
  addMember(l,"KEY_LAST_POP_TIME",get_KEY_LAST_POP_TIME,null,false);
  addMember(l,"KEY_IS_POSITIVE_COMMENT",get_KEY_IS_POSITIVE_COMMENT,null,false);
  addMember(l,"KEY_HAS_MOVECITY_MIDDLEAREA",get_KEY_HAS_MOVECITY_MIDDLEAREA,null,false);
  addMember(l,"KEY_FIRST_OUTCITY_CREATED",get_KEY_FIRST_OUTCITY_CREATED,null,false);
  addMember(l,"KEY_HAS_LOOKED_FIRST_PVP",get_KEY_HAS_LOOKED_FIRST_PVP,null,false);
  // The one static entry with both getter and setter, so scripts can change this flag as well as
  // read it.
  addMember(l,"kEnablePrintClickUiName",get_kEnablePrintClickUiName,set_kEnablePrintClickUiName,false);
  // true marks instance members whose wrappers find their receiver through checkSelf at index 1.
  addMember(l,"currentCamera",get_currentCamera,set_currentCamera,true);
  addMember(l,"uiroot",get_uiroot,set_uiroot,true);
  addMember(l,"defaultFont",get_defaultFont,set_defaultFont,true);
  addMember(l,"hideAllUIButton",get_hideAllUIButton,set_hideAllUIButton,true);
  addMember(l,"uiContainer",get_uiContainer,set_uiContainer,true);
  addMember(l,"screenLoading",get_screenLoading,set_screenLoading,true);
  addMember(l,"sceneSwitcher",get_sceneSwitcher,set_sceneSwitcher,true);
  addMember(l,"toaster",get_toaster,set_toaster,true);
  addMember(l,"toasterBlockedMask",get_toasterBlockedMask,set_toasterBlockedMask,true);
  addMember(l,"toasterReword",get_toasterReword,set_toasterReword,true);
  addMember(l,"toasterRewordBlockedMask",get_toasterRewordBlockedMask,set_toasterRewordBlockedMask,true);
  addMember(l,"chrome",get_chrome,set_chrome,true);
  addMember(l,"cursorRoot",get_cursorRoot,set_cursorRoot,true);
  addMember(l,"hudRoot",get_hudRoot,set_hudRoot,true);
  // A null getter makes this name write-only; scripts attach or detach handlers through the
  // setter's op code.
  addMember(l,"CitySceneLoadedHandler",null,set_CitySceneLoadedHandler,true);
  // These three entries have null setters, so Lua can read but never assign them.
  addMember(l,"MainChrome",get_MainChrome,null,true);
  addMember(l,"ScreenSize",get_ScreenSize,null,true);
  addMember(l,"ScreenPixelSize",get_ScreenPixelSize,null,true);
  // MouseEnabled and BlurEnabled are the last two entries, both readable and writable.
  addMember(l,"MouseEnabled",get_MouseEnabled,set_MouseEnabled,true);
  addMember(l,"BlurEnabled",get_BlurEnabled,set_BlurEnabled,true);
  // createTypeMetatable finishes the table, ties it to typeof(GUIMgr), and names MonoBehaviour as
  // the parent type in the binding.
  createTypeMetatable(l,null, typeof(GUIMgr),typeof(UnityEngine.MonoBehaviour));
 }
}
