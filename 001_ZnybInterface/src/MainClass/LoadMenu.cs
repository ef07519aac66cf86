/*
 * Opens forms as MDI children, one per key. A static dictionary remembers the form for each key,
 * so a second request with the same key brings the existing form to the front instead of opening
 * another.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZnybInterface.MainClass
{
    public class LoadMenu
    {
        /// <summary>
        /// Entries are overwritten but never removed, so a closed form stays here as a disposed
        /// instance until its key is opened again.
        /// </summary>
        private static readonly Dictionary<string, Form> _forms = new Dictionary<string, Form>();

        /// <summary>
        /// 在主窗口中以子窗体打开，每个 key 只开一个，已开的提到前面
        /// </summary>
        public static void LoadDockForm(Form form, string key)
        {
            Form open;
            if (_forms.TryGetValue(key, out open) && !open.IsDisposed)
            {
                // The caller's new instance is disposed when a live form already holds the key, so
                // the caller must not use it after this call.
                form.Dispose();
                open.Activate();
                open.BringToFront();
                return;
            }
            _forms[key] = form;
            // If no MDI container is open, FirstOrDefault gives null and the form opens as an
            // ordinary top-level window.
            form.MdiParent = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsMdiContainer);
            form.Show();
        }
    }
}
