/*
 * Groups one section's pooled segments with its spawned CorridorArea items.
 */
using System.Collections.Generic;

public class CorridorSection {
	public List<AbstractSegment> segments;
	public CorridorArea corridorArea;
}
