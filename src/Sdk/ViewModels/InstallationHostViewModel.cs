/*
 * Installs a zip package by extracting its entries into an install folder, then optionally starts
 * the installed program. The BeginInstallation command reports progress and errors to bound UI
 * while it runs. LaunchApp starts the file named after the package inside that folder. Failures in
 * either command are caught and shown through Error instead of being thrown.
 */
using System.Diagnostics;
using System.IO.Compression;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace AppSetup.Sdk.ViewModels;

public partial class InstallationHostViewModel(string packageName, string packageVersion, string packageFile, string installFolder) : ObservableObject
{
    public string PackageName => packageName;
    public string PackageVersion => packageVersion;
    /// <summary>
    /// This is read from disk on each access, so bound UI only refreshes it when it is notified
    /// explicitly, as happens after extraction.
    /// </summary>
    public bool IsAppInstalled => Directory.Exists(installFolder);
    public bool CanInstall => !IsProgressVisible;
    /// <summary>
    /// A progress of 0 means no entry has finished yet, so the bar shows indeterminate until the
    /// first entry is counted.
    /// </summary>
    public bool IsProgressIndeterminate => InstallationProgress == 0;

    [ObservableProperty]
    public partial bool LaunchWhenReady { get; set; }

    [ObservableProperty]
    public partial string Error { get; set; }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanInstall))]
    public partial bool IsProgressVisible { get; set; }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsProgressIndeterminate))]
    public partial double InstallationProgress { get; set; }

    [RelayCommand]
    private async Task BeginInstallation()
    {
        Error = null;
        IsProgressVisible = true;
        InstallationProgress = 0;
        try
        {
            using var archive = ZipFile.OpenRead(packageFile);
            var done = 0;
            foreach (var entry in archive.Entries)
            {
                var path = Path.Combine(installFolder, entry.FullName);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // Entries with an empty Name are directory entries, and the folder created above
                // is all they need.
                if (entry.Name != "")
                    await Task.Run(() => entry.ExtractToFile(path, true));
                // Directory entries count too, so with 4 entries the progress reads 25, 50, 75 and
                // then 100.
                InstallationProgress = 100.0 * ++done / archive.Entries.Count;
            }
            // The property is computed rather than stored, so the change has to be raised by hand
            // once the folder exists.
            OnPropertyChanged(nameof(IsAppInstalled));
            if (LaunchWhenReady)
                LaunchApp();
        }
        catch (Exception e) { Error = e.Message; }
        finally { IsProgressVisible = false; }
    }

    [RelayCommand]
    private void LaunchApp()
    {
        try { Process.Start(Path.Combine(installFolder, PackageName)); }
        catch (Exception e) { Error = e.Message; }
    }
}
