/*
 * Parses the command-line arguments at startup into the static BSLoginSession flags and connection
 * string. When started as a backup task, it runs the backup for the named task and then shuts the
 * application down. BSLoginSession holds this state for the rest of the program to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ZalmeVik
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        List<SchedulerData> schedulesList = new List<SchedulerData>();

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Arguments are read by position. The first picks the mode, the second is the task
            // name in backup mode or the connection string in main mode, and the third is always
            // taken as the connection string. For example, "--backup Nightly cs" sets the task
            // name to Nightly and the connection string to cs.
            if (e.Args != null && e.Args.Count() > 0)
            {
                int i = 0;
                string taskName = string.Empty;
                foreach (var arg in e.Args)
                {
                    if (i == 0)
                    {
                        if (arg.Equals("--backup"))
                        {
                            BSLoginSession.IsBackUpTask = true;
                        }
                        else if (arg.Equals("--main"))
                        {
                            BSLoginSession.IsFromMainApp = true;
                        }
                    }

                    if (i == 1)
                    {
                        //taskName
                        if (BSLoginSession.IsBackUpTask)
                            taskName = arg;
                        //connString
                        if (BSLoginSession.IsFromMainApp)
                            BSLoginSession.ConnectionString = arg;
                    }

                    if (i == 2)
                    {
                        //connString
                        BSLoginSession.ConnectionString = arg;
                    }

                    i++;
                }

                if (BSLoginSession.IsBackUpTask)
                {
                    BackupSchedulerUC backupSchedulerUC = new BackupSchedulerUC();
                    backupSchedulerUC.PerformBackup(taskName);
                    App.Current.Shutdown();
                }
            }
        }
    }

    public static class BSLoginSession
    {
        public static string ConnectionString = string.Empty;
        public static bool IsBackUpTask = false; 
        public static bool IsFromMainApp = false;
    }
}
