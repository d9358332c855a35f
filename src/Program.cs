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
      using (FrmMain my = new FrmMain()) {
        if (my.initGrp() == false) {
          MessageBox.Show("初期化に失敗しました、終了します。");
          return;
        }
        my.Show();
        while (my.Created) {
          my.Render();
          Application.DoEvents();
        }
      }
    }
  }
}
