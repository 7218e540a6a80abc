/*
 * Delegates that convert an input value, either untyped or typed by source and result.
 */
using System;

namespace LitJson
{
	internal delegate Object ImporterFunc (Object input);
	public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
