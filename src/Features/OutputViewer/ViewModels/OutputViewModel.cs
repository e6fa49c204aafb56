/*
 * Backs the output-viewer page, which lists output files loaded through the file service and shows
 * the text of the chosen one. The SwitchDir command flips DirToSwitch between the Clingo input and
 * output directory names, and each change of DirToSwitch reloads the list. Selecting a file copies
 * its content into Output and sets the selection flags the view binds to.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Metadata;
using Avalonia.Threading;
using DynamicData;
using GuiClient.Shared.ViewModels;
using ReactiveUI;
using Splat;
using GuiClient.Shared.Helpers;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services.Interfaces;
using LiteDB;
using Debug = System.Diagnostics.Debug;
using static GuiClient.Shared.Enums.FileExtension;
using static System.IO.File;

namespace GuiClient.Features.OutputViewer.ViewModels;

public partial class OutputViewModel : ViewModelBase, IRoutableViewModel, INotifyPropertyChanged, IEnableLogger
{
    public OutputViewModel(IScreen screen, IFileService fileService)
    {
        HostScreen = screen;
        _fileService = fileService;

        #region Commands

        // A value equal to the input directory becomes the output one; any other value, including
        // an unset one, becomes the input directory.
        SwitchDir = ReactiveCommand.Create(() =>
        {
            DirToSwitch = DirToSwitch is Formats.ClingoInputDir
                ? Formats.ClingoOutputDir
                : Formats.ClingoInputDir;
            return DirToSwitch;
        });

        #endregion

        // WhenAnyValue also emits the current value at subscription, so the list first loads while
        // the view model is being built.
        this.WhenAnyValue(x => x.DirToSwitch)
            .Subscribe(_ => LoadAsync());

        // NotNull skips a cleared selection, so Output keeps the last file's text when nothing is
        // selected.
        this.WhenAnyValue(x => x.SelectedOutputFile)
            .NotNull()
            .Subscribe(_ =>
            {
                Output = SelectedOutputFile?.Content;
                ItemSelected = true;
                // A selected file means the list has items.
                CollectionEmpty = false;
            });
    }

    /// <summary>
    /// Route segment for this page within the host screen.
    /// </summary>
    public string UrlPathSegment => "output";
    public IScreen HostScreen { get; }
    public ICommand SwitchDir { get; }

    #region Collections

    public ObservableCollection<OutputFileViewModel> OutputFiles { get; } = new();

    #endregion

    #region Properties

    public OutputFileViewModel? SelectedOutputFile
    {
        get => _selectedOutputFile;
        set => this.RaiseAndSetIfChanged(ref _selectedOutputFile, value);
    }

    public string DirToSwitch
    {
        get => _dirToSwitch;
        set => this.RaiseAndSetIfChanged(ref _dirToSwitch, value);
    }

    public bool ItemSelected
    {
        get => _itemSelected;
        set => this.RaiseAndSetIfChanged(ref _itemSelected, value);
    }

    public bool CollectionEmpty
    {
        get => _collectionEmpty;
        set => this.RaiseAndSetIfChanged(ref _collectionEmpty, value);
    }

    public string? Output
    {
        get => _output;
        set => this.RaiseAndSetIfChanged(ref _output, value);
    }
    #endregion
    #region Events

    /// <summary>
    /// Used to load output files.
    /// </summary>
    /// <returns>void</returns>
    async void LoadAsync()
    {
        // The source is chosen by _dirIsSwitched, which follows DirToSwitch. The list is cleared
        // first, so it holds one folder's files.
        OutputFiles.Clear();
        // A null result from the service counts as an empty list. Each OutputFileViewModel
        // constructor throws if the file's Id, Name or Content is null.
        if (!_dirIsSwitched)
        {
            (await _fileService.LoadXclingoOutputFilesAsync() ?? new List<Models.OutputFile>())
                .Select(outputFile => new OutputFileViewModel(outputFile))
                .ToList()
                .ForEach(item => OutputFiles.Add(item));
        }
        else
        {
            (await _fileService.LoadClingoOutputFilesAsync() ?? new List<Models.OutputFile>())
                .Select(outputFile => new OutputFileViewModel(outputFile))
                .ToList()
                .ForEach(item => OutputFiles.Add(item));
        }
    }
    #endregion
}
