using System;
using System.Reactive.Linq;

namespace GuiClient.Shared.Helpers;

public static class ReactiveExtensions
{
    /// <summary>
    /// Passes only the values that are not null.
    /// </summary>
    public static IObservable<T> NotNull<T>(this IObservable<T?> source) where T : class =>
        source.Where(x => x is not null)!;

    /// <summary>
    /// Passes only the values that are true.
    /// </summary>
    public static IObservable<bool> WhereTrue(this IObservable<bool> source) => source.Where(x => x);
}
