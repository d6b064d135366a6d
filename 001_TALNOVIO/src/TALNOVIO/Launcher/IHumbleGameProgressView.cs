/*
 * Adds overall and detail progress text and values plus a last-updated date; through
 * ISynchronizeInvoke, callers off the UI thread can check InvokeRequired and marshal these setters
 * onto it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TALNOVIO.Launcher
{
    public interface IHumbleGameProgressView : IGameProgressView, ISynchronizeInvoke
    {
        string OverallOperationStateText { get; set; }
        int OverallProgress { get; set; }
        string OverallProgressText { get; set; }
        string DetailOperationStateText { get; set; }
        int DetailProgress { get; set; }
        string DetailProgressText { get; set; }
        Nullable<DateTime> LastUpdatedDate { get; set; }
        bool SupportsDetailProgressDisplay { get; }
    }
}
