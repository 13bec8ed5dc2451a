using System.Windows;

// The library's window styles, such as AboutBoxWindow's, are in themes/generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
