/*
 * Each closed type T gets its own static list of listeners, and Post calls every registered
 * listener in order with the data and a context string.
 */
using System.Collections.Generic;

public delegate void NotificationListener<T>(T data, string context);

public static class NotificationDispatcher<T> {
    private static List<NotificationListener<T>> receivers =
        new List<NotificationListener<T>>();

    public static void AddReceiver(NotificationListener<T> aListener) {
        lock (receivers) {
            receivers.Add(aListener);
        }
    }
    public static void RemoveReceiver(NotificationListener<T> aListener) {
        lock (receivers) {
            receivers.Remove(aListener);
        }
    }
    
    public static void Post(T data, string context){
        foreach (NotificationListener<T> l in receivers) {
            l(data, context);
        }
    }
}
