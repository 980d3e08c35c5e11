/*
 * Extension methods that attach a handler to a collection or property-change source and return an
 * IDisposable whose Dispose detaches that same handler instance. The collection form forwards
 * every change. The property forms read a property name from a lambda such as () => vm.Name and
 * call back only for change events with that exact name, optionally passing a value fixed at
 * subscribe time. Keep the returned object in order to unsubscribe.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq.Expressions;


namespace Melsatra
{
  public static class CollectionWeakSubscription
  {
    public static IDisposable Subscribe<TSource>(this TSource source,
      Action<object, NotifyCollectionChangedEventArgs> onChanged)
      where TSource : INotifyCollectionChanged
    {
      if (source == null)
      {
        throw new ArgumentNullException("source");
      }

      if (onChanged == null)
      {
        throw new ArgumentNullException("onChanged");
      }

      // The handler is held in a local so the removal lambda can detach the identical delegate.
      var handler = new NotifyCollectionChangedEventHandler(
        (s, e) => { onChanged(s, e); });

      source.CollectionChanged += handler;

      return new DisposeAction<INotifyCollectionChanged>(source,
        s => s.CollectionChanged -= handler);
    }
  }

  public static class PropertyWeakSubscription
  {
    public static IDisposable Subscribe<TSource, TProp>(this TSource source,
      Expression<Func<TProp>> propertySelector,
      Action onChanged)
      where TSource : INotifyPropertyChanged
    {
      if (source == null)
      {
        throw new ArgumentNullException("source");
      }

      if (propertySelector == null)
      {
        throw new ArgumentNullException("propertySelector");
      }

      if (onChanged == null)
      {
        throw new ArgumentNullException("onChanged");
      }

      var subscribedPropertyName = GetPropertyName(source,
        propertySelector);

      var handler = new PropertyChangedEventHandler((s, e) =>
      {
        // The match is ordinal, so an event raised with a null or empty property name does not
        // match and onChanged is skipped.
        if (string.Equals(e.PropertyName,
          subscribedPropertyName, StringComparison.Ordinal))
        {
          onChanged();
        }
      });

      source.PropertyChanged += handler;

      return new DisposeAction<INotifyPropertyChanged>(source,
        s => s.PropertyChanged -= handler);
    }

    public static IDisposable Subscribe<TSource, TProp>(this TSource source,
      Expression<Func<TProp>> propertySelector,
      Action<object> onChanged, object param)
      where TSource : INotifyPropertyChanged
    {
      if (source == null)
      {
        throw new ArgumentNullException("source");
      }

      if (propertySelector == null)
      {
        throw new ArgumentNullException("propertySelector");
      }

      if (onChanged == null)
      {
        throw new ArgumentNullException("onChanged");
      }

      var subscribedPropertyName = GetPropertyName(source,
        propertySelector);

      var handler = new PropertyChangedEventHandler((s, e) =>
      {
        if (string.Equals(e.PropertyName,
          subscribedPropertyName, StringComparison.Ordinal))
        {
          // param is captured when subscribing, so each call passes that same value.
          onChanged(param);
        }
      });

      source.PropertyChanged += handler;

      return new DisposeAction<INotifyPropertyChanged>(source,
        s => s.PropertyChanged -= handler);
    }

    private static string GetPropertyName<TSource, TProp>(TSource source,
      Expression<Func<TProp>> propertySelector)
    {
      // Rejects selectors whose body is not a field or property access, such as () => a.B().
      var member = propertySelector.Body as MemberExpression;

      if (member == null)
      {
        throw new ArgumentException("must be a member accessor",
          "propertySelector");
      }

      var property = member.Member as System.Reflection.PropertyInfo;

      // The property must be declared on TSource itself; a field, or a property inherited from a
      // base class, is rejected.
      if (property == null
        || property.DeclaringType != typeof(TSource))
      {
        throw new ArgumentException("must yield a single property on the given object",
          "propertySelector");
      }

      return property.Name;
    }
  }
}
