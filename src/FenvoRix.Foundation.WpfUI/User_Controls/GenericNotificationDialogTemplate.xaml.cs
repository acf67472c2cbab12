/*
 * Code-behind for a notification panel whose message, OK caption and OK command are dependency
 * properties, so a view model can bind them in XAML. Besides registering those properties and
 * loading the markup, it has no logic. Nothing here changes the control's Visibility, so opening
 * and closing rest on the host's Visibility binding and on whatever the bound OK command does.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FenvoRix.Foundation.WpfUI
{
    /// <summary>
    /// Interaktionslogik für GenericNotificationDialogTemplate.xaml <br />
    /// </summary>
    /// <remarks>
    /// <para><b>Visibility:</b></para>
    /// <list type="bullet">
    ///     <listheader>
    ///         <para>Set Visibility = Visible together with a Message Body and a OkButtonCommand to open the GenericNotificationDialog.</para>
    ///         <para></para>
    ///     </listheader>
    /// </list>
    /// <list type="number">
    ///     <listheader>
    ///         <para><b>Example 01:</b></para>
    ///         <para>Open a GenericNotificationDialog after button click.</para>
    ///         <para></para>
    ///     </listheader>
    /// </list>
    /// <example>
    /// <code language="xml">
    /// <![CDATA[
    ///     <DockPanel Grid.Row="0" LastChildFill="False">
    ///         <Button DockPanel.Dock="Left" Command="{Binding OpenGenericNotificationDialogCommand}" CommandParameter="OK" Content="_Open Dialog" />
    ///     </DockPanel>
    /// 
    ///     <DockPanel Grid.Row="0" Grid.RowSpan="3">
    ///         <wpfUI:GenericNotificationDialogTemplate DockPanel.Dock="Right"
    ///                                      VerticalAlignment="Center"
    ///                                      Visibility="{Binding GenericNotificationDialogVisibility}" 
    ///                                      MessageBodyText="{Binding GenericNotificationDialogMessageBodyText}"
    ///                                      OkButtonCommand="{Binding GenericNotificationDialogOkButtonCommand}" />
    ///     </DockPanel>
    /// ]]>
    /// </code>
    /// </example>
    /// <list type="number">
    ///     <listheader>
    ///         <para><b>Example 02 (View Model):</b></para>
    ///         <para>Open a GenericNotificationDialog after button click.</para>
    ///         <para></para>
    ///     </listheader>
    /// </list>
    /// <example>
    /// <code language="CS">
    /// <![CDATA[
    /// #region Properties
    /// private Visibility _genericNotificationDialogVisibility;
    /// /// <summary>
    /// /// Returns or sets the visibility of the GenericNotificationDialog.
    /// /// </summary>
    /// public Visibility GenericNotificationDialogVisibility
    /// {
    ///     get
    ///     {
    ///         return _genericNotificationDialogVisibility;
    ///     }
    ///     set
    ///     {
    ///         _genericNotificationDialogVisibility = value;
    ///         OnPropertyChanged("GenericNotificationDialogVisibility");
    ///     }
    /// }
    /// 
    /// private string _genericNotificationDialogMessageBodyText;
    /// /// <summary>
    /// /// Returns or sets the body text of the GenericNotificationDialog.
    /// /// </summary>
    /// public string GenericNotificationDialogMessageBodyText
    /// {
    ///     get
    ///     {
    ///         return _genericNotificationDialogMessageBodyText;
    ///     }
    ///     set
    ///     {
    ///         _genericNotificationDialogMessageBodyText = value;
    ///         OnPropertyChanged("GenericNotificationDialogMessageBodyText");
    ///     }
    /// }
    /// #endregion
    /// 
    /// #region Commands
    /// private RelayCommand<object> _openGenericNotificationDialogCommand = null;
    /// /// <summary>
    /// /// Command to open the GenericNotificationDialog.
    /// /// Use Command="{Binding OpenGenericNotificationDialogCommand}" CommandParameter="OK"
    /// /// in a XAML Button element to open the dialog:
    /// /// <Button Command="{Binding OpenGenericNotificationDialogCommand}" CommandParameter="OK" Content="wpfUI:GenericNotificationDialog" />
    /// /// </summary>
    /// public RelayCommand<object> OpenGenericNotificationDialogCommand
    /// {
    ///     get
    ///     {
    ///         if (_openGenericNotificationDialogCommand == null)
    ///         {
    ///             _openGenericNotificationDialogCommand = new RelayCommand<object>((p) => this.OpenGenericNotificationDialogExecuted(p), (p) => this.OpenGenericNotificationDialogCanExecute(p));
    ///         }
    /// 
    ///         return _openGenericNotificationDialogCommand;
    ///     }
    /// }
    /// 
    /// private bool OpenGenericNotificationDialogCanExecute(object parameter)
    /// {
    ///     return true;
    /// }
    /// 
    /// private void OpenGenericNotificationDialogExecuted(object parameter)
    /// {
    ///     GenericNotificationDialogMessageBodyText = System.Convert.ToString(parameter);
    ///     GenericNotificationDialogVisibility = Visibility.Visible;
    /// }
    /// 
    /// private void CloseGenericNotificationDialog()
    /// {
    ///     GenericNotificationDialogVisibility = Visibility.Hidden;
    /// }
    /// #endregion
    /// ]]>
    /// </code>
    /// </example>
    /// </remarks>
    public partial class GenericNotificationDialogTemplate : UserControl
    {
        #region Dependency Properties
        /// <summary>
        /// This is registered on this control type. Until a value is set or bound, readers get the
        /// default "Message Text Here", and ClearValue returns to it. The default is stored once in
        /// the metadata and shared by every instance, which is harmless for an immutable string.
        /// </summary>
        public static readonly DependencyProperty MessageBodyTextProperty =
            DependencyProperty.Register(
                nameof(MessageBodyText),
                typeof(string),
                typeof(GenericNotificationDialogTemplate),
                new PropertyMetadata(defaultValue: "Message Text Here"));

        /// <summary>
        /// This follows the same pattern for the button caption, with a default of "OK".
        /// </summary>
        public static readonly DependencyProperty OkButtonTextProperty =
            DependencyProperty.Register(
                nameof(OkButtonText),
                typeof(string),
                typeof(GenericNotificationDialogTemplate),
                new PropertyMetadata(defaultValue: "OK"));

        /// <summary>
        /// Because it is registered without metadata, the default is null, and the property stays
        /// null until a command is set or bound.
        /// </summary>
        public static readonly DependencyProperty OkButtonCommandProperty =
            DependencyProperty.Register(
                nameof(OkButtonCommand), 
                typeof(ICommand),
                typeof(GenericNotificationDialogTemplate));
        #endregion

        #region Constructor
        public GenericNotificationDialogTemplate()
        {
            // This loads the XAML markup through the generated partial class; named elements in it
            // exist only after this call.
            this.InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns or sets the body text of the GenericNotificationDialog.
        /// </summary>
        public string MessageBodyText
        {
            get
            {
                // Convert.ToString turns a null value into an empty string, so this getter never
                // returns null: setting null reads back as "".
                return Convert.ToString(GetValue(MessageBodyTextProperty));
            }
            set
            {
                // XAML attributes and bindings call SetValue on the property directly and bypass
                // this setter, so logic added here would not run for them.
                SetValue(MessageBodyTextProperty, value);
            }
        }

        /// <summary>
        /// Returns or sets the OK button text.
        /// </summary>
        public string OkButtonText
        {
            get
            {
                // This uses the same null-to-empty conversion as MessageBodyText.
                return Convert.ToString(GetValue(OkButtonTextProperty));
            }
            set
            {
                // Setting a local value from code replaces a one-way binding on the property.
                SetValue(OkButtonTextProperty, value);
            }
        }

        /// <summary>
        /// Binds the OkButtonCommand.
        /// </summary>
        public ICommand OkButtonCommand
        {
            // GetValue returns the effective value, whether it is local, bound or the default.
            get
            {
                // The property type is ICommand, so the dependency property system rejects other
                // values, and this cast only sees an ICommand or null.
                return (ICommand)GetValue(OkButtonCommandProperty);
            }
            set
            {
                // Setting null leaves the control with no command to run.
                SetValue(OkButtonCommandProperty, value);
            }
        }
        #endregion
    }
}
