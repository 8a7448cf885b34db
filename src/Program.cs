using System;
using System.Windows.Forms;
using System.Threading;

namespace LaUnch
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Handlers are attached first so that errors during startup are reported too.
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			Thread.GetDomain().UnhandledException += new UnhandledExceptionEventHandler(Program_UnhandledException);

			Mutex mutex = new Mutex(false, "LaUnch");

			// A zero timeout only tests the named mutex; if another process owns it, this copy
			// shows a notice and exits.
			if (!mutex.WaitOne(0, false))
			{
				MessageBox.Show("すでに LaUnch が起動しています。多重起動はできません。",
					"LaUnch", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new MainForm());
			}
			// Keeps the mutex reachable until Run returns; otherwise it could be collected
			// mid-run, freeing the name so a second copy could start.
			GC.KeepAlive(mutex);
		}

		/// <summary>
		///     AppDomain の UnhandledException をハンドルされない処理段階でのメソッドです。
		/// </summary>
		/// <param name="sender">イベントの発行元の System.Object です。</param>
		/// <param name="e">ハンドルされない例外のイベントデータです。</param>
		/// <remarks>
		/// AppDomain.UnhandledException はアプリケーション全体の Exception を捕捉できます。
		/// </remarks>
		private static void Program_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// ExceptionObject need not be an Exception; anything else is not shown.
			if (e.ExceptionObject is Exception)
			{
				showErrorMessage(e.ExceptionObject as Exception);
			}
		}

		/// <summary>
		///     Application の ThreadException をハンドルされない処理段階でのメソッドです。
		/// </summary>
		/// <param name="sender">イベントの発行元の System.Object です。</param>
		/// <param name="e">ハンドルされない例外のイベントデータです。</param>
		/// <remarks>
		/// Application.ThreadException は Windows フォームのスレッドで
		/// 発生した Exception を捕捉します。
		/// </remarks>
		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			showErrorMessage(e.Exception);
		}

		/// <summary>
		///     エラー用の MessageBox を表示します。
		/// </summary>
		private static void showErrorMessage(Exception e)
		{
			string message = string.Format(
				"予期せぬエラーが発生しました。\n" +
				"お手数ですが、開発者に例外内容を報告してください。\n" +
				"\n" +
				"---\n" +
				"\n" +
				"{0}\n" +
				"\n" +
				"{1}", e.Message, e.StackTrace);
			MessageBox.Show(message, "LaUnch", MessageBoxButtons.OK,MessageBoxIcon.Error);
		}
	}
}
