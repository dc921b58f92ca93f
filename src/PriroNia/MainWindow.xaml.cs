using System;
using System.Windows;
using Evritra.BigData;
using PriroNia.Data;

namespace PriroNia
{
    /// <summary>
    /// The standard welcome page: the privileges panel and the slide dots.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // The title is what a second start looks for with FindWindow.
            Title = App.WindowTitle;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ucPrivileges.OnMyPage_load();
            ucPrivileges.UpdateData(EvritraServices.Instance.GetPrivileges());
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            BigDataMethod.Win_Close();
        }
    }
}
