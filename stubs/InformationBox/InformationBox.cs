// Stand-in for the InformationBox library (namespace InfoBox), not served by NuGet: a message box
// that takes its options as loose arguments (title, buttons, icon, default button, button labels).
//
// Non-interactive runs: when the environment variable INFOBOX_NONINTERACTIVE is "1", Show returns
// the default button's answer at once, without showing anything (for tests and CI).
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace InfoBox
{
    public static class InformationBox
    {
        /// <summary>The environment variable that makes every box answer with its default button.</summary>
        public const string NonInteractiveVariable = "INFOBOX_NONINTERACTIVE";

        /// <summary>
        /// Shows the text and returns the button clicked. The arguments, in any order: a string
        /// (the title), an InformationBoxButtons or MessageBoxButtons, an InformationBoxIcon or
        /// MessageBoxIcon, an InformationBoxDefaultButton or MessageBoxDefaultButton, a string[]
        /// (one user button per label, answering User1, User2, ... in place of the set's buttons),
        /// an IWin32Window (the owner). An object[] is read as its elements.
        /// </summary>
        public static InformationBoxResult Show(string text, params object[] parameters)
        {
            CheckState state;
            return Show(text, false, out state, parameters);
        }

        /// <summary>As Show, with a "do not show again" check box whose state comes back in checkBoxState.</summary>
        public static InformationBoxResult Show(string text, out CheckState checkBoxState, params object[] parameters)
        {
            return Show(text, true, out checkBoxState, parameters);
        }

        static InformationBoxResult Show(string text, bool withCheckBox, out CheckState checkBoxState, object[] parameters)
        {
            Options options = new Options();
            options.Read(parameters);
            checkBoxState = CheckState.Unchecked;

            List<InformationBoxResult> buttons = options.GetButtons();
            int defaultIndex = Math.Min(options.DefaultButton, buttons.Count - 1);

            if (Environment.GetEnvironmentVariable(NonInteractiveVariable) == "1")
            {
                return buttons[defaultIndex];
            }

            using (InformationBoxForm form = new InformationBoxForm(text ?? string.Empty, options.Title ?? string.Empty,
                buttons, options.Labels, defaultIndex, options.Icon, withCheckBox))
            {
                IWin32Window owner = InformationBoxForm.WndNative ?? options.Owner ?? ParentHelperInfoBox.GetParentForm();
                if (owner != null && owner.Handle == IntPtr.Zero)
                {
                    owner = null;
                }
                form.PlaceOver(ParentHelperInfoBox.GetParentControl() ?? owner as Control);
                form.ShowDialog(owner);
                checkBoxState = form.CheckBoxState;
                return form.Result;
            }
        }

        /// <summary>The options read from the loose arguments of Show.</summary>
        class Options
        {
            public string Title;
            public string[] Labels;
            public IWin32Window Owner;
            public int DefaultButton;
            public InformationBoxIcon Icon = InformationBoxIcon.None;
            InformationBoxResult[] mButtons = { InformationBoxResult.OK };

            public void Read(object[] parameters)
            {
                if (parameters == null)
                    return;
                foreach (object p in parameters)
                {
                    if (p is object[] nested && !(p is string[]))
                        Read(nested);
                    else if (p is string s)
                        Title = Title ?? s;
                    else if (p is string[] labels)
                        Labels = labels;
                    else if (p is InformationBoxButtons ib)
                        mButtons = ButtonsOf(ib);
                    else if (p is MessageBoxButtons mb)
                        mButtons = ButtonsOf(mb);
                    else if (p is InformationBoxIcon ii)
                        Icon = ii;
                    else if (p is MessageBoxIcon mi)
                        Icon = IconOf(mi);
                    else if (p is InformationBoxDefaultButton idb)
                        DefaultButton = (int)idb;
                    else if (p is MessageBoxDefaultButton mdb)
                        DefaultButton = mdb == MessageBoxDefaultButton.Button3 ? 2 : mdb == MessageBoxDefaultButton.Button2 ? 1 : 0;
                    else if (p is IWin32Window w)
                        Owner = w;
                }
            }

            public List<InformationBoxResult> GetButtons()
            {
                List<InformationBoxResult> list = new List<InformationBoxResult>();
                if (Labels != null && Labels.Length > 0)
                {
                    for (int i = 0; i < Labels.Length && i < 4; i++)
                        list.Add(InformationBoxResult.User1 + i);
                }
                else
                {
                    list.AddRange(mButtons);
                    Labels = null;
                }
                return list;
            }

            static InformationBoxResult[] ButtonsOf(InformationBoxButtons buttons)
            {
                switch (buttons)
                {
                    case InformationBoxButtons.OKCancel:
                        return new[] { InformationBoxResult.OK, InformationBoxResult.Cancel };
                    case InformationBoxButtons.YesNo:
                        return new[] { InformationBoxResult.Yes, InformationBoxResult.No };
                    case InformationBoxButtons.YesNoCancel:
                        return new[] { InformationBoxResult.Yes, InformationBoxResult.No, InformationBoxResult.Cancel };
                    case InformationBoxButtons.AbortRetryIgnoreUser1User2:
                        return new[] { InformationBoxResult.Abort, InformationBoxResult.Retry, InformationBoxResult.Ignore,
                            InformationBoxResult.User1, InformationBoxResult.User2 };
                    default:
                        return new[] { InformationBoxResult.OK };
                }
            }

            static InformationBoxResult[] ButtonsOf(MessageBoxButtons buttons)
            {
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel:
                        return ButtonsOf(InformationBoxButtons.OKCancel);
                    case MessageBoxButtons.YesNo:
                        return ButtonsOf(InformationBoxButtons.YesNo);
                    case MessageBoxButtons.YesNoCancel:
                        return ButtonsOf(InformationBoxButtons.YesNoCancel);
                    case MessageBoxButtons.RetryCancel:
                        return new[] { InformationBoxResult.Retry, InformationBoxResult.Cancel };
                    case MessageBoxButtons.AbortRetryIgnore:
                        return new[] { InformationBoxResult.Abort, InformationBoxResult.Retry, InformationBoxResult.Ignore };
                    default:
                        return ButtonsOf(InformationBoxButtons.OK);
                }
            }

            static InformationBoxIcon IconOf(MessageBoxIcon icon)
            {
                switch (icon)
                {
                    case MessageBoxIcon.Error:
                        return InformationBoxIcon.Error;
                    case MessageBoxIcon.Warning:
                        return InformationBoxIcon.Warning;
                    case MessageBoxIcon.Question:
                        return InformationBoxIcon.Question;
                    case MessageBoxIcon.Information:
                        return InformationBoxIcon.Asterisk;
                    default:
                        return InformationBoxIcon.None;
                }
            }
        }
    }
}
