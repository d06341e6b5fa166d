/// <summary>
/// Relays chat voice-recording events to the MicrophoneMenu view. OnRegister subscribes each event
/// id to a handler, and each handler makes one matching call on View. OnOpen runs the view's
/// DoInit.
/// </summary>
public class MicrophoneMenuMediator : Mediator<MicrophoneMenu>
{
	public MicrophoneMenuMediator()
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();
		// Only the UI-state and message handlers read their payload; all the others ignore it.
		this.AddListener(EventId.StartRecording, new EventKit.EventHandler(this.StartRecording));
		this.AddListener(EventId.StartRecordVoiceData, new EventKit.EventHandler(this.StartRecordingData));
		this.AddListener(EventId.EndRecord, new EventKit.EventHandler(this.EndRecording));
		this.AddListener(EventId.ChatUIStateEvent, new EventKit.EventHandler(this.OnRecvUIState));
		this.AddListener(EventId.VoiceInputTimeOut, new EventKit.EventHandler(this.OnVoiceInputTimeOut));
		this.AddListener(EventId.RecordVoiceInterrupt, new EventKit.EventHandler(this.OnInterrupt));
		this.AddListener(EventId.CloseRecordMenu, new EventKit.EventHandler(this.OnRecvCloseRecordMenu));
		this.AddListener(EventId.ShowRecordingMessge, new EventKit.EventHandler(this.OnRecvShowMessage));
		// Opening the event menu hides this menu.
		this.AddListener(EventId.EventMenuOpened, new EventKit.EventHandler(this.OnEventMenuOpened));
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		this.View.DoInit();
	}

	private void StartRecording(object param)
	{
		this.View.StartRecord();
	}

	private void StartRecordingData(object param)
	{
		this.View.StartRecordData();
	}

	private void EndRecording(object param)
	{
		this.View.EndRecordVoice();
	}

	private void OnRecvUIState(object param)
	{
		// The payload is unboxed as int and then converted to the enum. A null or non-integer
		// payload makes the cast throw.
		ChatProxy.ChatUIStateEvent state = (ChatProxy.ChatUIStateEvent)((int)param);
		this.View.OnChatUIStateRecv(state);
	}

	private void OnVoiceInputTimeOut(object param)
	{
		this.View.OnInputTimeOut();
	}

	private void OnInterrupt(object param)
	{
		this.View.OnInterrupt();
	}

	private void OnRecvCloseRecordMenu(object param)
	{
		this.View.OnCloseMenu();
	}

	private void OnRecvShowMessage(object param)
	{
		// The payload must be a string or null; a null is passed on to ShowTipsInfo unchanged.
		string msg = (string)param;
		this.View.ShowTipsInfo(msg);
	}

	private void OnEventMenuOpened(object param)
	{
		this.View.HideSelf();
	}
}
