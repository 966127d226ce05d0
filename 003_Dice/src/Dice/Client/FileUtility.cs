/*
 * Deletes a directory tree, going depth-first and logging each failure as a warning rather than
 * stopping.
 */
using System;
using System.IO;

namespace Dice.Client
{
    public static class FileUtility
    {
        public static void DeleteDirectory(string targetDir)
        {
            try
            {
                // Resetting attributes to Normal clears read-only flags, which would otherwise
                // make deletion fail on Windows.
                File.SetAttributes(targetDir, FileAttributes.Normal);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("Failed to clear file attributes on " + targetDir + ": " + e.Message);
            }

            // These two calls are not guarded: a missing or unreadable top-level directory throws
            // to the caller, while in nested calls the parent's catch logs it.
            string[] files = Directory.GetFiles(targetDir);
            string[] dirs = Directory.GetDirectories(targetDir);

            foreach (string file in files)
            {
                try
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogWarning("Failed to clear file attributes on " + file + ": " + e.Message);
                }

                try
                {
                    File.Delete(file);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogWarning("Failed to delete " + file + ": " + e.Message);
                }
            }

            foreach (string dir in dirs)
            {
                try
                {
                    // Recurses so that subdirectories are emptied before their own removal; a
                    // failure in one does not stop its siblings.
                    DeleteDirectory(dir);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogWarning("Failed to delete directory " + dir + ": " + e.Message);
                }
            }

            try
            {
                // Non-recursive delete, so any file or folder that could not be removed above
                // makes this fail, and that is only logged.
                Directory.Delete(targetDir, false);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("Failed to delete directory " + targetDir + ": " + e.Message);
            }
        }
    }
}
