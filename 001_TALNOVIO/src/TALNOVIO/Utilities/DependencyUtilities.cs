/*
 * Decides whether outputs need rebuilding by comparing last-write times. The result is true when
 * any output is missing or the newest input was written after the oldest output. The string
 * overload only wraps each path in a FileInfo.
 */
using System;
using System.IO;

namespace TALNOVIO.Utilities
{
    public static class DependencyUtilities
    {
        /// <exception cref="System.ArgumentException">All inputFiles must exist. (file)</exception>
        public static bool AreInputsNewerThanOutputs(string[] inputFiles, string[] outputFiles)
        {
            FileInfo[] inputFileInfos = new FileInfo[inputFiles.Length];
            FileInfo[] outputFileInfos = new FileInfo[outputFiles.Length];

            for (int i = 0; i < inputFiles.Length; ++i)
            {
                inputFileInfos[i] = new FileInfo(inputFiles[i]);
            }
            for (int i = 0; i < outputFiles.Length; ++i)
            {
                outputFileInfos[i] = new FileInfo(outputFiles[i]);
            }
            return AreInputsNewerThanOutputs(inputFileInfos, outputFileInfos);
        }

        /// <exception cref="System.ArgumentException">All inputFiles must exist. (file)</exception>
        public static bool AreInputsNewerThanOutputs(FileInfo[] inputFiles, FileInfo[] outputFiles)
        {
            DateTime newestInputFile = DateTime.MinValue;
            foreach (FileInfo inputFile in inputFiles)
            {
                // Every input is checked before any output, so a missing input throws even when an
                // output is also missing.
                if (!inputFile.Exists)
                {
                    throw new ArgumentException(String.Format("All inputFiles must exist. ({0})", inputFile), "inputFiles");
                }
                if (inputFile.LastWriteTime > newestInputFile)
                {
                    newestInputFile = inputFile.LastWriteTime;
                }
            }
            System.DateTime oldestOutputFile = DateTime.MaxValue;
            foreach (FileInfo outputFile in outputFiles)
            {
                if (!outputFile.Exists)
                {
                    // One missing output is enough, so the remaining outputs are not examined.
                    return true;
                }
                if (outputFile.LastWriteTime < oldestOutputFile)
                {
                    oldestOutputFile = outputFile.LastWriteTime;
                }
            }
            // Strictly later only: inputs at 10:00 and 12:00 against outputs at 11:00 and 13:00
            // give 12:00 > 11:00, so true, while equal times give false. With no outputs the
            // result is false.
            return (newestInputFile > oldestOutputFile);
        }
    }
}
