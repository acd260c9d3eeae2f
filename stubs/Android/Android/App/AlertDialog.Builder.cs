// Stand-in for Mono.Android (no Android workload here): Android.App.AlertDialog.Builder.
using Android.Content;
using Android.Views;

namespace Android.App;

public partial class AlertDialog
{
    public class Builder : Java.Lang.Object
    {
        readonly Context _context;
        readonly Dictionary<int, EventHandler<DialogClickEventArgs>> _buttons = new();
        Java.Lang.ICharSequence _title;
        string _message;
        string[] _items;
        View _view;
        bool _cancelable = true;

        public Builder(Context context)
        {
            _context = context;
        }

        public Builder SetTitle(Java.Lang.ICharSequence title)
        {
            _title = title;
            return this;
        }

        public Builder SetTitle(string title) => SetTitle(title == null ? null : new Java.Lang.String(title));

        public Builder SetMessage(string message)
        {
            _message = message;
            return this;
        }

        /// <summary>A list of items; a click on item i runs the handler with which = i, as Click(i) does.</summary>
        public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
        {
            _items = items;
            for (var i = 0; i < (items?.Length ?? 0); i++)
                _buttons[i] = handler;
            return this;
        }

        public Builder SetCancelable(bool cancelable)
        {
            _cancelable = cancelable;
            return this;
        }

        public Builder SetView(View view)
        {
            _view = view;
            return this;
        }

        /// <summary>
        /// In this stub, the text passed to this method, SetNegativeButton and SetNeutralButton is
        /// ignored and only the handler is kept. In Android, the text is shown on the button.
        /// </summary>
        public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
        {
            _buttons[(int)DialogButtonType.Positive] = handler;
            return this;
        }

        public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
        {
            _buttons[(int)DialogButtonType.Negative] = handler;
            return this;
        }

        public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
        {
            _buttons[(int)DialogButtonType.Neutral] = handler;
            return this;
        }

        public AlertDialog Create()
        {
            var dialog = new AlertDialog(_context);
            dialog.SetTitle(_title);
            dialog.SetMessage(_message);
            dialog.SetItems(_items);
            dialog.SetCancelable(_cancelable);
            if (_view != null)
                dialog.SetView(_view);
            foreach (var button in _buttons)
                dialog.SetButton(button.Key, button.Value);
            return dialog;
        }

        public AlertDialog Show()
        {
            var dialog = Create();
            dialog.Show();
            return dialog;
        }
    }
}
