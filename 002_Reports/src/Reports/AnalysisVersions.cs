/*
 * Holds fixed DateTime cutoffs, one per analysis name, as read-only static properties.
 */
using System;

namespace Reports;

public static class AnalysisVersions
{
    public static DateTime Spermogramma2 { get; } = new(2024, 04, 01);
    public static DateTime Mar2 { get; } = new(2024, 04, 01);
    public static DateTime Bio2 { get; } = new(2026, 09, 30);
}
