/*
 * Custom installer actions for the product, picked up by setup tooling through RunInstaller(true).
 * On commit it deletes one file from the folder named by an installer context parameter, lets the
 * base commit run, then calls AppStartup.EnsureHelperCopied. On uninstall it closes shell windows
 * open on the assembly's folder and kills the first matching process if that process is
 * responding. It then runs the base uninstall and removes the same relative folder under the
 * roaming, local and common application data roots. Failures are written to Logger.AppLogger
 * rather than thrown.
 */
using Localization;
using System;
using System.IO;
using System.Configuration.Install;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;

namespace App.Connections
{
  [RunInstaller(true)]
  public class ProductInstaller : Installer
  {
    private IContainer components;

    public ProductInstaller()
    {
      this.InitializeComponent();
    }

    public override void Install(IDictionary savedState)
    {
      base.Install(savedState);
    }
    public override void Rollback(IDictionary savedState)
    {
      base.Rollback(savedState);
    }
    /// <summary>
    /// Any exception from the base commit or the helper copy is caught and logged, so it never
    /// aborts the commit.
    /// </summary>
    public override void Commit(IDictionary savedState)
    {
      try
      {
        // Installer.Commit raises OnCommitting, so an exception from the file deletion there lands
        // in this catch, and EnsureHelperCopied is then skipped.
        base.Commit(savedState);
        AppStartup.EnsureHelperCopied(true);
      }
      catch (Exception ex)
      {
        Logger.AppLogger.Error(ex.ToString());
      }
    }
    protected override void OnCommitting(IDictionary savedState)
    {
      // A missing parameter gives null and then a NullReferenceException. The value is cut back to
      // the text before its last backslash, so C:\Dir\setup.exe yields C:\Dir. A value with no
      // backslash makes Substring throw, because LastIndexOf returns -1.
      string foldername = this.Context.Parameters[StringTable.GetText230()];
      foldername = foldername.Substring(0, foldername.LastIndexOf('\\'));
      // File.Delete does nothing when the file is absent, so this step fails only for a missing
      // folder or a locked file.
      System.IO.File.Delete(System.IO.Path.Combine(foldername, StringTable.GetText231()));
      base.OnCommitting(savedState);
    }
    public override void Uninstall(IDictionary savedState)
    {
      try
      {
        // Windows are closed and the process stopped before base.Uninstall. Any exception skips
        // every remaining step, including the base uninstall and the data-folder cleanup.
        CloseExplorerWindows();
        Process process = null;
        foreach (System.Diagnostics.Process pr in System.Diagnostics.Process.GetProcesses())
        {
          if (pr.ProcessName.ToLower().Contains(StringTable.GetText009()))
          {
            process = pr;
            break;
          }
        }
        // Only the first name match is considered, and it is killed only when Responding reports
        // true, so a hung match is left running.
        if (process != null && process.Responding)
        {
          process.Kill();
        }
        base.Uninstall(savedState);
        this.DeleteAppDataFolders();
      }
      catch (Exception e)
      {
        Logger.AppLogger.Error(StringTable.GetText232() + e.ToString());
      }
    }
    public void DeleteAppDataFolders()
    {
      try
      {
        string RoamingAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + StringTable.GetText233();
        string UserLocalAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + StringTable.GetText233();
        string CommonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + StringTable.GetText233();
        // Each DeleteDirectory call logs its own failures, so a problem in one root does not stop
        // the other two. This outer catch sees only errors from resolving the paths.
        DeleteDirectory(new DirectoryInfo(RoamingAppDataPath));
        DeleteDirectory(new DirectoryInfo(UserLocalAppDataPath));
        DeleteDirectory(new DirectoryInfo(CommonAppDataPath));
      }
      catch (Exception e)
      {
        Logger.AppLogger.Error(StringTable.GetText234() + e.ToString());
      }
    }
    /// <summary>
    /// Removes the tree depth-first, deleting subfolders before this folder's files. The final
    /// non-recursive Delete succeeds only once the folder is empty. A nested failure is logged by
    /// the inner call, and then the parent's Delete also fails and is logged.
    /// </summary>
    public static void DeleteDirectory(DirectoryInfo path)
    {
      try
      {
        if (!path.Exists)
          return;
        foreach (var subPath in path.EnumerateDirectories())
        {
          DeleteDirectory(subPath);
        }
        foreach (var file in path.GetFiles())
        {
          // FileInfo.Delete refuses read-only files, so the flag is cleared first.
          file.IsReadOnly = false;
          file.Delete();
        }
        path.Delete();
      }
      catch (Exception ex)
      {
        Logger.AppLogger.Error(StringTable.GetText235() + ex.ToString());
      }
    }
    public void CloseExplorerWindows()
    {
      try
      {
        Uri uri = new Uri(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location).ToLower());
        string execpath = uri.AbsoluteUri;
        ShellWindowCollection shellWindows = (ShellWindowCollection)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(StringTable.GetText236())));

        foreach (ShellWindow window in shellWindows)
        {
          // A window is closed only when its host executable name matches and its location
          // contains the install folder's URI, so windows on subfolders match as well.
          if (System.IO.Path.GetFileNameWithoutExtension(window.FullName).ToLower().ToLowerInvariant() == StringTable.GetText237() && window.LocationURL.ToLower().Contains(execpath))
          {
            window.Quit();
          }
        }
      }
      catch (Exception e)
      {
        Logger.AppLogger.Error(StringTable.GetText238() + e.ToString());
      }
    }
    /// <summary>
    /// Disposes the container that InitializeComponent creates in the constructor, before the base
    /// disposal runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
  }
}
