/*
 * Adds downstream rules to the generic grid edit workflow. It decides which cells may be edited
 * and refreshes the appearance of dependent cells after an upload period changes.
 */
using System;
using C1.Win.C1FlexGrid;
using PeltaNo.Common;
using PeltaNo.Common.Workflows;

namespace PeltaNo.DownstreamCommunication.Workflows
{ 
    internal abstract class DownstreamCommunicationEditWorkflow
    {       
        public static void ProcessBeforeEditEvent(C1FlexGrid table, bool userLevelAllowsWriting, RowColEventArgs e)
        {
            EditWorkflow.ProcessBeforeEditEvent(table, e);

            Column column = table.Cols[e.Col];
            UploadPeriodContainer value = table.GetUserData(e.Row, "Upload Period") as UploadPeriodContainer;

            // Editing is cancelled when the user level forbids writing, the row has no upload
            // period container, the device lacks upload support, or another column is edited while
            // the period is zero. As a result, a cleared row only lets the upload period be set
            // first.
            if (!userLevelAllowsWriting || (value == null) || !value.HasUploadSupport || ((column.Name != "Upload Period") && value.IsEmpty()))
            {
                e.Cancel = true;
            }
        }

        public static void ProcessAfterEditEvent(C1FlexGrid table, RowColEventArgs e, SetDatasetModifiedDelegate setDatasetModifiedState)
        {
            DownstreamCommunicationCellAppearance downstreamCommunicationCellAppearance = new DownstreamCommunicationCellAppearance();      
            EditWorkflow.ProcessAfterEditEvent(table, e, setDatasetModifiedState, downstreamCommunicationCellAppearance);            

            // Whether the other two columns can be edited depends on the upload period, so their
            // appearance is refreshed as well.
            if (table.Cols[e.Col].Name == "Upload Period")
            {
                downstreamCommunicationCellAppearance.Update(table, e.Row, "Number of variables");                     
                downstreamCommunicationCellAppearance.Update(table, e.Row, "HART Index");                 
            }        
        }

        public static void ProcessChangeEditEvent(C1FlexGrid table, EventArgs e)
        {
            EditWorkflow.ProcessChangeEditEvent(table, e);
        }
    }
}
