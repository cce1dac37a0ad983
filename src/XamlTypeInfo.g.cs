// What a UWP build's XAML compiler writes for App.xaml and MainPage.xaml, here in plain C#, since
// this build has no XAML compiler.
using System;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace O365ApiTest
{
    public sealed partial class App
    {
        private O365ApiTest_Windows_XamlTypeInfo.XamlTypeInfoProvider _provider = new O365ApiTest_Windows_XamlTypeInfo.XamlTypeInfoProvider();

        static void Main(string[] args)
        {
            Application.Start((p) => new App());
        }

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("ms-appx:///App.xaml"));
        }

        public Type GetXamlType(string fullName)
        {
            return _provider.GetXamlTypeByName(fullName);
        }
    }

    public sealed partial class MainPage
    {
        private ListView ReviewDatesListView;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("ms-appx:///MainPage.xaml"));
            ReviewDatesListView = (ListView)this.FindName("ReviewDatesListView");
        }
    }
}

namespace O365ApiTest.O365ApiTest_Windows_XamlTypeInfo
{
    internal class XamlTypeInfoProvider
    {
        private static readonly Type[] Types = { typeof(Grid), typeof(ListView), typeof(MainPage) };

        public Type GetXamlTypeByName(string typeName)
        {
            return Types.FirstOrDefault(t => t.FullName == typeName);
        }
    }
}
