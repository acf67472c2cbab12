/*
 * Code-behind for a confirmation dialog control. It exposes the message text, two button captions
 * and two button commands as dependency properties, so a parent can bind them, while the layout
 * comes from InitializeComponent. The message defaults to placeholder text and the captions to OK
 * and Cancel.
 */
using System.Windows;
using System.Windows.Input;

namespace FenvoRix.Foundation.WpfUI
{
    public partial class GenericConfirmationDialogTemplate
    {
        /// <summary>
        /// Defaults apply on any instance where the property has not been set.
        /// </summary>
        public static readonly DependencyProperty MessageBodyTextProperty = DependencyProperty.Register(
            "MessageBodyText", typeof(string), typeof(GenericConfirmationDialogTemplate),
            new PropertyMetadata("Message Text Here"));

        public static readonly DependencyProperty OkButtonTextProperty = DependencyProperty.Register(
            "OkButtonText", typeof(string), typeof(GenericConfirmationDialogTemplate), new PropertyMetadata("OK"));

        public static readonly DependencyProperty CancelButtonTextProperty = DependencyProperty.Register(
            "CancelButtonText", typeof(string), typeof(GenericConfirmationDialogTemplate),
            new PropertyMetadata("Cancel"));

        /// <summary>
        /// No metadata is given, so both commands stay null until bound or set.
        /// </summary>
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
            // Convert.ToString turns a null value into an empty string, so these text getters
            // never return null.
            get => System.Convert.ToString(GetValue(MessageBodyTextProperty));
            set => SetValue(MessageBodyTextProperty, value);
        }

        public string OkButtonText
        {
            get => System.Convert.ToString(GetValue(OkButtonTextProperty));
            set => SetValue(OkButtonTextProperty, value);
        }

        public string CancelButtonText
        {
            get => System.Convert.ToString(GetValue(CancelButtonTextProperty));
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
