using System;
using Microsoft.Practices.CompositeUI;

namespace Qualerex.MassScheduling.Common
{
    /// <summary>
    /// Base of the mass scheduling work items; knows the type of screening group it works for.
    /// </summary>
    public class CustomRootMassSchedulingWorkItem : WorkItem
    {
        public decimal ScreeningGroupTypeKey { get; set; }
    }

    public class ScreeningGroupEventArgs : EventArgs
    {
        public decimal ScreeningGroupId { get; set; }
        public string ScreeningGroupName { get; set; }
    }

    /// <summary>
    /// Asks the letter module for one SPS's letter; it sets Distributed once the letter went out.
    /// </summary>
    public class OpenPdfPreviewEventArgs : EventArgs
    {
        public decimal SPSId { get; set; }
        public decimal SGTypeKey { get; set; }
        public bool Distributed { get; set; }
    }

    /// <summary>
    /// Asks the letter module for the letters of several SPSs; it sets Distributed once they went out.
    /// </summary>
    public class DistributeMassCallInLettersEventArgs : EventArgs
    {
        public decimal SGTypeKey { get; set; }
        public decimal[] SPSIDs { get; set; }
        public bool isBatch { get; set; }
        public bool showForm { get; set; }
        public bool reGenerate { get; set; }
        public bool Distributed { get; set; }
    }
}
