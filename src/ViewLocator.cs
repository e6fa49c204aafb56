/*
 * Finds a view for a view model by replacing "ViewModel" with "View" throughout its full type
 * name, so ...OutputViewer.ViewModels.OutputViewModel maps to ...OutputViewer.Views.OutputView. A
 * missing type yields a "Not Found" text block.
 */
using System;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using GuiClient.Shared.ViewModels;

namespace GuiClient;

public class ViewLocator : IDataTemplate
{
    public Control? Build(object? data)
    {
        var name = data.GetType().FullName!.Replace("ViewModel", "View");
        var type = Type.GetType(name);

        if (type == null) 
            return new TextBlock { Text = "Not Found: " + name };
        var control = (Control)Activator.CreateInstance(type)!;
        control.DataContext = data;
        
        return control;
    }

    public bool Match(object? data)
    {
        return data is ViewModelBase;
    }
}
