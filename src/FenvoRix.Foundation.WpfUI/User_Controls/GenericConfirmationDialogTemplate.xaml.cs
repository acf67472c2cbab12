using System.Windows;
using System.Windows.Input;

namespace FenvoRix.Foundation.WpfUI
{
    public partial class GenericConfirmationDialogTemplate
    {
        public static readonly DependencyProperty MessageBodyTextProperty = DependencyProperty.Register(
            "MessageBodyText", typeof(string), typeof(GenericConfirmationDialogTemplate),
            new PropertyMetadata("Message Text Here"));

        public static readonly DependencyProperty OkButtonTextProperty = DependencyProperty.Register(
            "OkButtonText", typeof(string), typeof(GenericConfirmationDialogTemplate), new PropertyMetadata("OK"));

        public static readonly DependencyProperty CancelButtonTextProperty = DependencyProperty.Register(
            "CancelButtonText", typeof(string), typeof(GenericConfirmationDialogTemplate),
            new PropertyMetadata("Cancel"));

        public static readonly DependencyProperty OkButtonCommandProperty =
            DependencyProperty.Register("OkButtonCommand", typeof(ICommand), typeof(GenericConfirmationDialogTemplate));

        public static readonly DependencyProperty CancelButtonCommandProperty =
            DependencyProperty.Register("CancelButtonCommand", typeof(ICommand),
                                        typeof(GenericConfirmationDialogTemplate));

        public GenericConfirmationDialogTemplate()
        {
            InitializeComponent();
        }

        public string MessageBodyText
        {
            get
            {
                var str = System.Convert.ToString(GetValue(MessageBodyTextProperty));
                return str;
            }
            set => SetValue(MessageBodyTextProperty, value);
        }

        public string OkButtonText
        {
            get
            {
                var str = System.Convert.ToString(GetValue(OkButtonTextProperty));
                return str;
            }
            set => SetValue(OkButtonTextProperty, value);
        }

        public string CancelButtonText
        {
            get
            {
                var str = System.Convert.ToString(GetValue(CancelButtonTextProperty));
                return str;
            }
            set => SetValue(CancelButtonTextProperty, value);
        }

        public ICommand OkButtonCommand
        {
            get => (ICommand)GetValue(OkButtonCommandProperty);
            set => SetValue(OkButtonCommandProperty, value);
        }

        public ICommand CancelButtonCommand
        {
            get => (ICommand)GetValue(CancelButtonCommandProperty);
            set => SetValue(CancelButtonCommandProperty, value);
        }
    }
}
