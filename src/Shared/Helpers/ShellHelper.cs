/*
 * Runs a command string through /bin/bash -c, waits synchronously for it to end and returns a
 * number in an already finished task. StartupBash returns the exit code, or the native error code
 * when the process cannot start. CommandBash reads all standard output, then returns the exit code
 * when there was none and the process id otherwise.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;

namespace GuiClient.Shared.Helpers;

public static class ShellHelper
{
    public static Task<int> StartupBash(this string cmd)
    {
        using var process = new Process
        {
            StartInfo = new ProcessStartInfo
            {
                FileName = "/bin/bash",
                UseShellExecute = false,
                CreateNoWindow = true
            }
        };
        // ArgumentList hands cmd to bash as one argument.
        process.StartInfo.ArgumentList.Add("-c");
        process.StartInfo.ArgumentList.Add(cmd);
        try
        {
            process.Start();
            process.WaitForExit();
            return Task.FromResult(process.ExitCode);
        }
        catch (Win32Exception e)
        {
            return Task.FromResult(e.NativeErrorCode);
        }
    }

    public static Task<int> CommandBash(this string cmd)
    {
        using var process = new Process
        {
            StartInfo = new ProcessStartInfo
            {
                FileName = "/bin/bash",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            }
        };
        process.StartInfo.ArgumentList.Add("-c");
        process.StartInfo.ArgumentList.Add(cmd);
        process.Start();
        // Reading to the end before WaitForExit keeps a full output pipe from stalling the child.
        var result = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return Task.FromResult(result is "" ? process.ExitCode : process.Id);
    }
}
