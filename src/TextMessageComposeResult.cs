/*
 * Text message compose outcomes, from Cancelled at 0 to NotSupportedByDevice at 3.
 */
using UnityEngine;

public enum TextMessageComposeResult
{
	Cancelled,
	Sent,
	Failed,
	NotSupportedByDevice
}
