/*
 * Builds the main form and exits with a message if graphics setup fails. Otherwise it renders
 * frames until the form is closed.
 */
using System;
using System.Windows.Forms;

namespace ActGame {
  static class Program {
    /// <summary>
    /// アプリケーションのメイン エントリ ポイントです。
    /// </summary>
    [STAThread]
    static void Main() {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      using (FrmMain frm = new FrmMain()) {
        if (frm.initGrp() == false) {
          MessageBox.Show("初期化に失敗しました、終了します。");
          return;
        }
        frm.Show();
        // Calling DoEvents after each frame keeps the window responding. Closing the window clears
        // Created and ends the loop.
        while (frm.Created) {
          frm.Render();
          Application.DoEvents();
        }
      }
    }
  }
}
