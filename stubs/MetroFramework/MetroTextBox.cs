// Stand-in for MetroFramework's MetroTextBox (MetroModernUI), which no registry serves:
// a TextBox that shows PromptText as grey hint text while it is empty and unfocused.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroTextBox : TextBox
    {
        private string promptText = string.Empty;
        private bool showingPrompt;
        private char passwordChar;
        private Color textColor = SystemColors.WindowText;

        public bool UseSelectable { get; set; }

        public string PromptText
        {
            get { return promptText; }
            set { promptText = value ?? string.Empty; ShowPrompt(); }
        }

        public override string Text
        {
            get { return showingPrompt ? string.Empty : base.Text; }
            set { HidePrompt(); base.Text = value; ShowPrompt(); }
        }

        public new char PasswordChar
        {
            get { return passwordChar; }
            set { passwordChar = value; if (!showingPrompt) base.PasswordChar = value; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            HidePrompt();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            ShowPrompt();
        }

        private void ShowPrompt()
        {
            if (showingPrompt || Focused || base.Text.Length > 0 || promptText.Length == 0)
                return;
            showingPrompt = true;
            textColor = ForeColor;
            base.PasswordChar = '\0';
            base.Text = promptText;
            ForeColor = Color.Gray;
        }

        private void HidePrompt()
        {
            if (!showingPrompt)
                return;
            showingPrompt = false;
            base.Text = string.Empty;
            ForeColor = textColor;
            base.PasswordChar = passwordChar;
        }
    }
}
