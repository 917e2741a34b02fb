/*
 * Reports a double progress for an id and answers success through a bool callback.
 */
using System;

namespace GooglePlayGames
{
	delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
