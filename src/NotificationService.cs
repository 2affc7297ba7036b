/*
 * Background service that polls for messages and shows a notification for each untreated one. The
 * first start begins a self-rescheduling chain of delayed callbacks on the handler; each tick
 * rebuilds the request from Setting.User and Setting.MsgStartId, skips the call when there is no
 * user, and otherwise calls GetMsg. The reply is serialized into a message and sent back to the
 * handler, whose callback raises Setting.MsgStartId to the highest message id seen and notifies.
 * The inProcess flag, shared by every step, stops the chain once OnDestroy clears it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;

using Newtonsoft.Json;

namespace Canteen.Droid
{
	[Service]
	public class NotificationService : Android.App.Service
	{
		////////////////////////////////////////////////////////////////////////////////////////////////
		static public readonly int ID = 100000;

		/// <summary>
		/// True from the first start until destroy; the delayed callbacks and the GetMsg reply
		/// check it before doing anything.
		/// </summary>
		private bool inProcess = false;

		private Handler handler;

		private Vibrator vibrator;
		private NotificationManager nm;

		//消息间隔
		int interval = 3600000;

		/// <summary>
		/// One service instance that serves every poll.
		/// </summary>
		MessageService messageService = new MessageService();

		/// <summary>
		/// A single request object, reused and overwritten on each poll.
		/// </summary>
		private GetMsgInfo.Request request;

		////////////////////////////////////////////////////////////////////////////////////////////////
		public override IBinder OnBind(Intent intent)
		{
			// Returning null means clients cannot bind; the service runs only through start
			// requests.
			return null;
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		public override void OnCreate()
		{
			vibrator = Application.Context.GetSystemService(Android.Content.Context.VibratorService) as Vibrator;
			nm = Application.Context.GetSystemService(Android.Content.Context.NotificationService) as NotificationManager;

			request = new GetMsgInfo.Request();
			// Polling resumes from the start id saved by earlier runs.
			request.StartId = Setting.MsgStartId;

			// Created without a looper argument, so it runs on the thread that executes OnCreate;
			// both the delayed polls and the reply messages run there.
			handler = new Handler((msg) =>
			{
				// The reply travels as a JSON string under the key "Response", because it crosses
				// to the handler through a Bundle.
				GetMsgInfo.Response response = JsonConvert.DeserializeObject<GetMsgInfo.Response>(msg.Data.GetString("Response"));
				if (response != null && response.Data != null)
					foreach (MessageInfo message in response.Data)
					{
						// Keeps the larger id, e.g. a start id of 10 with messages 8 and 15 ends
						// at 15.
						Setting.MsgStartId = Setting.MsgStartId > message.MessageId ? Setting.MsgStartId : message.MessageId;

						// Messages with any other status only advance the start id and raise no
						// notification.
						if (message.Status == (int)Enums.MessageStatus.Untreated)
							Notify(message);
					}
			});

			base.OnCreate();
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		public override void OnStart(Intent intent, int startId)
		{
			// Only the first start begins the chain of delayed polls; a later start finds the flag
			// set and adds no second chain.
			if (!inProcess)
			{
				inProcess = true;

				// Schedules the first poll one interval from now; nothing is fetched immediately.
				LoadMessage();
			}

			base.OnStart(intent, startId);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		public override void OnDestroy()
		{
			// Disposes the notification manager and the handler when the service is torn down.
			if (nm != null)
				nm.Dispose();

			if (handler != null)
				handler.Dispose();

			// A delayed callback still pending sees this flag cleared and returns without
			// rescheduling, which ends the chain.
			inProcess = false;

			base.OnDestroy();
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		private void Notify(MessageInfo message)
		{
			// TickCount is passed as the time here, and the next lines replace it with the
			// wall-clock time in milliseconds.
			Notification notify = new Notification(Resource.Drawable.Icon, message.MessageTitle, System.Environment.TickCount);
			notify.Flags = NotificationFlags.AutoCancel;
			notify.When = Java.Lang.JavaSystem.CurrentTimeMillis();

			Intent intent = new Intent(this, typeof(MessageFeedbackActivity));
			// NewTask is set because the activity is started from a service rather than from
			// another activity.
			intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
			PendingIntent pending = PendingIntent.GetActivity(this, 0, intent, 0);

			notify.SetLatestEventInfo(this, message.MessageTitle ?? "", message.MessageBrief ?? "", pending);

			// Android reads the pattern as wait 100 ms, vibrate 100 ms, pause 100 ms, vibrate 1000
			// ms; -1 plays it once with no repeat.
			vibrator.Vibrate(new long[] { 100, 100, 100, 1000 }, -1);
			// Different message ids give separate notifications, while the same id again replaces
			// the one already shown.
			nm.Notify(message.MessageId + ID, notify);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		private void LoadMessage()
		{
			//如果程序已经退出了
			if (!inProcess)
				return;

			// With an interval of 3600000 ms, the callback runs one hour after this call.
			handler.PostDelayed(() =>
			{
				//如果程序已经退出了
				if (!inProcess)
					return;

				// Reschedules before the user check below, so the chain keeps ticking even while
				// no user is logged in.
				LoadMessage();

				// Each request asks for messages starting at the highest id already handled.
				request.StartId = Setting.MsgStartId;
				if (Setting.User != null)
				{
					request.OrganizationId = Setting.User.OrganizationId;
					request.UserId = Setting.User.UserId;
					request.UserSession = Setting.User.UserSession;
					request.RoleId = Setting.User.RoleId;
				}
				else
				{
					// With no logged-in user the ids are zeroed, which makes the check below skip
					// the call.
					request.OrganizationId = 0;
					request.UserId = 0;
					request.RoleId = 0;
				}

				// No user means no request for this tick, but the next tick is already scheduled.
				if (request.UserId == 0)
					return;

				messageService.GetMsg(request, (e, response) =>
				{
					// A null response, or one that comes after the service was destroyed, is
					// dropped and the start id stays as it was.
					if (response == null || !inProcess)
						return;

					// The reply is handed to the handler as a message so that it gets processed on
					// the handler's thread.
					Message msg = new Message();
					Bundle data = new Bundle();
					data.PutString("Response", JsonConvert.SerializeObject(response));
					msg.Data = data;
					handler.SendMessage(msg);
				});
			}, interval);
		}
	}
}
