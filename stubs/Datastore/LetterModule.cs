// Stand-in for the letter module that the module's commands reach: its handlers mark the given SPS ids
// distributed in the datastore stand-in and report Distributed. No PDF is drawn and nothing is printed.
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Qualerex.MassScheduling.Common;
using Qualerex.MassScheduling.Services.Interface;

namespace GroupBatchShell.Datastore
{
    public class LetterModule
    {
        [ServiceDependency]
        public IGroupBatchData Datastore { get; set; }

        [CommandHandler("OpenPdfPreviewCommand")]
        public void OnOpenPdfPreview(object sender, EventArgs e)
        {
            OpenPdfPreviewEventArgs args = (OpenPdfPreviewEventArgs)e;
            ((XmlGroupBatchData)Datastore).MarkDistributed(new[] { args.SPSId });
            args.Distributed = true;
        }

        [CommandHandler("DistributeMassReportsCommand")]
        public void OnDistributeMassReports(object sender, EventArgs e)
        {
            DistributeMassCallInLettersEventArgs args = (DistributeMassCallInLettersEventArgs)e;
            ((XmlGroupBatchData)Datastore).MarkDistributed(args.SPSIDs);
            args.Distributed = true;
        }
    }
}
