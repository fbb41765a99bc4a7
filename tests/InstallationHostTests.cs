/*
 * Runs installation end to end: each test zips a temporary folder holding a shell script named app
 * and installs it into a sibling folder. A marker file that the script creates shows whether it
 * was launched. The converters are checked against the install and error states.
 */
using System.IO.Compression;
using AppSetup.Converters;
using AppSetup.Sdk.ViewModels;
using Microsoft.UI.Xaml;
using Xunit;

namespace AppSetup.Tests;

public class InstallationHostTests
{
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// Polls for up to 3 seconds for app.ran, which the script writes beside itself in the install
    /// folder.
    /// </summary>
    bool Started => SpinWait.SpinUntil(() => File.Exists($"{folder}.app/app.ran"), 3000);

    async Task<InstallationHostViewModel> Install(string package, bool launchWhenReady)
    {
        File.WriteAllText($"{folder}/app", "#!/bin/sh\ntouch $0.ran");
        // rwxr-xr-x, so the extracted script can be executed.
        File.SetUnixFileMode($"{folder}/app", (UnixFileMode)0b111_101_101);
        // The archive is written beside the folder so that it does not contain itself.
        ZipFile.CreateFromDirectory(folder, $"{folder}.zip");
        var host = new InstallationHostViewModel("app", "1", folder + package, $"{folder}.app") { LaunchWhenReady = launchWhenReady };
        await host.BeginInstallationCommand.ExecuteAsync(null);
        return host;
    }

    [Theory, InlineData(false), InlineData(true)]
    public async Task InstallsThenLaunches(bool launchWhenReady)
    {
        var host = await Install(".zip", launchWhenReady);
        Assert.True(host.IsAppInstalled && host.InstallationProgress == 100);
        // The marker appears here only when the install launched the app automatically.
        Assert.Equal(launchWhenReady, Started);
        host.LaunchAppCommand.Execute(null);
        Assert.True(Started);
    }

    [Fact]
    public async Task MissingPackageShowsAnError()
    {
        // The ".none" suffix points at a file that does not exist, so opening the archive fails
        // before anything is extracted.
        var host = await Install(".none", false);
        Assert.True(host.Error != null && host.CanInstall && !host.IsAppInstalled);
    }

    [Theory]
    [InlineData(false, Visibility.Visible, null, false)]
    [InlineData(true, Visibility.Collapsed, "failed", true)]
    public void ConvertersFollowTheBindings(bool installed, Visibility install, string error, bool loaded)
    {
        // An installed app hides the install control through the inverted mapping.
        Assert.Equal(install, new BooleanToVisibilityConverter().Convert(installed, null, "invert", null));
        Assert.Equal(loaded, new NullToBooleanConverter().Convert(error, null, null, null));
    }
}
