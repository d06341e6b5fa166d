/*
 * Reads the gather part of a report content but stores nothing from it.
 */
using UnityEngine;
using proto_structs;

public class GatherReport {
    public GatherReport(proto_structs.ReportContent content)
    {
        proto_structs.GatherReportContent gatherContent = content.gatherReportContent;

    }
	
}
