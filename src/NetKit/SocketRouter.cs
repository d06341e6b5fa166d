/*
 * Routes incoming socket responses by their response id to three kinds of receivers: C# callbacks
 * registered through AddListener, a Lua function for ids in the Lua list, and the ReceivedHandler
 * event. DealWithSocketData uses a pre-resolved object when the message carries one. Otherwise it
 * deserializes the payload with the protobuf type registered for that id, then notifies the
 * receivers in that order. The id-to-type map is loaded once in the constructor. The Lua id list
 * stays null, and Lua dispatch stays off, until OnNewDownLoadFinish fills it.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ProtoBuf.Meta;
using ProtoBuf;

using common;

namespace NetKit {

	/// <summary>
	/// 数据分发路由器
	/// </summary>
	public class SocketRouter {

		public event SocketMgr.ReceiveDelegate ReceivedHandler;

		/// <summary>
		/// Maps a response id to its protobuf message type; ids missing here deserialize to null.
		/// </summary>
		private Dictionary<ResponseId, Type> _protoTypeMap;

		/// <summary>
		/// 监听着它的回调函数集
		/// </summary>
		Dictionary<ResponseId, List<Action<object>>> _router = new Dictionary<ResponseId, List<Action<object>>>();

		/// <summary>
		/// 分发时复用的回调列表，避免每次分发都生成新的List
		/// </summary>
		List<System.Action<object>> currentCallbacks = new List<System.Action<object>>();

		/// <summary>
		/// 所有需要向Lua分发的Rep
		/// </summary>
		private List<ResponseId> _luaNeedHandleResponse;

		/// <summary>
		/// 每次更新新资源后，需要重新获取lua需要处理的rep
		/// </summary>
		public void OnNewDownLoadFinish() {
			_luaNeedHandleResponse = ProtoConfig.GetLuaNeedHandleResponse();
		}

		public SocketRouter() {
			_protoTypeMap = ProtoConfig.GetAllRegisteredResponseProto();
		}

		/// <summary>
		/// 增加监听器
		/// </summary>
		/// <param name="responseType"></param>
		/// <param name="responseCallback"></param>
		public void AddListener( ResponseId responseType, Action<object> responseCallback ) {
			// A new id gets an empty list before the callback is added. Adding the same callback
			// twice for one id is logged and ignored, so each callback runs at most once per
			// message.
			if( !_router.ContainsKey( responseType ) ) {
				_router.Add( responseType, new List<Action<object>>() );
			}

			var list = _router[responseType];
			if( !list.Contains( responseCallback ) ) {
				list.Add( responseCallback );
			} else {
				DebugLogger.LogError( "# Should Not Add the same Listener twice !!!", DebuggerType.Common );//重复监听了同样的消息！
			}
		}

		/// <summary>
		/// 移除监听器
		/// </summary>
		/// <param name="responseType"></param>
		/// <param name="responseCallback"></param>
		public void RmListener( ResponseId responseType, Action<object> responseCallback ) {
			if( !_router.ContainsKey( responseType ) )
				return;

			_router[responseType].Remove( responseCallback );
			// Dropping an emptied list keeps ContainsKey true only for ids that still have
			// listeners.
			if( _router[responseType].Count == 0 ) {
				_router.Remove( responseType );
			}
		}

		/// <summary>
		/// 对接受的数据进行处理
		/// </summary>
		/// <param name="socketData"></param>
		public void DealWithSocketData(ReceiveMsg msgData) {

			// 逻辑服务器不需要序列化到lua，resolved传过来的
			object resolved = null;
			if(null == msgData.resolvedObj) {
				//任何接受过来的消息需要解析，并以事件发送出去
				resolved = DeserializeProto(msgData.data);
			} else {
				resolved = msgData.resolvedObj;
			}

			var repHandleId = (ResponseId)msgData.data.handleId;
			// 分发消息

			if(_router.ContainsKey(repHandleId)) {
				//将消息分发给 所有接受者
				currentCallbacks.Clear();
				// Callbacks run from a copy, so a callback that adds or removes listeners for this
				// id does not change the collection being enumerated.
				currentCallbacks.AddRange(_router[repHandleId]);
				foreach(var cbk in currentCallbacks) {
					// Each callback is isolated: an exception is logged and the remaining
					// callbacks still run.
					try {
						cbk.Invoke( resolved );
					} catch(Exception ex) {
						DebugLogger.LogException(ex, DebuggerType.Socket);
					}
				}
			}

			if(null != _luaNeedHandleResponse && _luaNeedHandleResponse.Contains(repHandleId)) {
				var luaObj = LuaGameManager.instance().GetState().getFunction("OnProtobufCallBack");
				if(null != luaObj) {
					// Lua receives the raw payload bytes and the numeric id, not the resolved
					// object.
					SLua.ByteArray data = new SLua.ByteArray(msgData.data.data);
					luaObj.call((int)repHandleId, data);
				}
			}

			if(this.ReceivedHandler != null)
				this.ReceivedHandler(repHandleId, resolved);
		}

		/// <summary>
		/// resolved msg data, just send msg root, like PlayerRep
		/// </summary>
		/// <param name="sockData"></param>
		/// <returns></returns>
		public object DeserializeProto(SocketData sockData) {
			object resolved = null;
			var respId = (ResponseId)sockData.handleId;
			// Unregistered ids return null rather than throwing; the stream is read with
			// protobuf-net's default model into the mapped type.
			if( _protoTypeMap.ContainsKey( respId ) ) {
				var dataStream = new MemoryStream( sockData.data );
				var repType = _protoTypeMap[respId];
				resolved = RuntimeTypeModel.Default.Deserialize( dataStream, null, repType );
			}
			return resolved;
		}

		/// <summary>
		/// 在任意时间模拟某Id返回，用于测试
		/// </summary>
		public void FakeDispatch( ResponseId responseId, object protoVo ) {

			// Unlike DealWithSocketData, this skips Lua, does not catch callback exceptions, and
			// passes the given object as is.
			if( _router.ContainsKey( responseId ) ) {
				var callbackArr = new List<Action<object>>( _router[responseId] );
				foreach( var cbk in callbackArr ) {
					cbk( protoVo );
				}
			}

			if( ReceivedHandler != null )
				ReceivedHandler( responseId, protoVo );
		}
	}
}
