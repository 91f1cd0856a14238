using System;
using System.Threading;
using System.Web;
namespace LANRARO
{
	/// <summary>
	/// Mono 下 Response.Redirect/End 用 Thread.Abort 结束页面。页面在 try/catch 里调用 Redirect 时，
	/// Mono 有时会把这次中止吞掉而不复位，中止请求留在线程池线程上，之后在别的请求里以
	/// ThreadStateException（500）出现。页面执行完后清除残留的中止请求。
	/// </summary>
	public class AbortReset : IHttpModule
	{
		public void Init(HttpApplication app)
		{
			app.PostRequestHandlerExecute += new EventHandler(this.Qingchu);
			app.EndRequest += new EventHandler(this.Qingchu);
		}

		private void Qingchu(object sender, EventArgs e)
		{
			if ((Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) != 0)
			{
				try
				{
					Thread.ResetAbort();
				}
				catch (ThreadStateException)
				{
				}
			}
		}

		public void Dispose()
		{
		}
	}
}
