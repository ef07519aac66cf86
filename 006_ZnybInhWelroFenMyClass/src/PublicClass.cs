/*
 * Fills the group box's text boxes from a string dictionary, and shows a dictionary's entries as
 * lines of text in a popup.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZnybInhWelroFen.MyClass
{
    public class PublicClass
    {
        public static void SetGroupBoxValue(GroupBox groupbox, Dictionary<string, string> dict)
        {
            // Only direct children are visited, so text boxes inside nested containers are left
            // untouched.
            foreach (Control control in groupbox.Controls)
            {
                ZnCommon.MyControl.MyTextBox text = control as ZnCommon.MyControl.MyTextBox;
                if (text != null)
                {
                    // The key is the control name minus its first character, so a box named "tAge"
                    // reads key "Age".
                    string key = text.Name.Substring(1);
                    if (dict != null && dict.ContainsKey(key))
                    {
                        text.Text = dict[key];
                    }
                    else
                    {
                        // A null dictionary or a missing key clears the box, so no stale value
                        // remains.
                        text.Text = "";
                    }
                }
            }
        }

        public static void ShowDict(Dictionary<string,string> dict)
        {
            if (dict != null)
            {
                string s = string.Empty;

                foreach (var item in dict)
                {
                    // Each entry becomes "key:value" plus a line break.
                    s+=item.Key +":"+ item.Value+"\r\n";
                }
                ZnCommon.ZnClass.ZnGeneral.ShowTs(s, 800, 600);
            }
        }
    }
}
