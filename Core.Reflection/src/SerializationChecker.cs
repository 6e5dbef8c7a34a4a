using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Core.Reflection {
    public static class SerializationChecker {
        public static void CheckObjectsDelegates(object o) {
            var currentType = o.GetType();
            // Walks from the runtime type up through BaseType until object. GetFields returns
            // private fields declared on the queried type only, so each base class has to be
            // queried itself for its own private fields.
            while (currentType != typeof(object)) {
                if (currentType != null) {
                    var fieldInfos =
                                        currentType.GetFields(
                                            BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                    foreach (var fieldInfo in fieldInfos) {
                        // This test matches MulticastDelegate and every type derived from it,
                        // which covers ordinary delegate fields and event backing fields. A field
                        // declared with the type Delegate is not matched.
                        if (fieldInfo.FieldType == typeof (MulticastDelegate)
                                || fieldInfo.FieldType.IsSubclassOf(typeof (MulticastDelegate))) {
                            // A field holding null is skipped. The `as` cast also yields null for
                            // anything that is not a MulticastDelegate.
                            var value = fieldInfo.GetValue(o) as MulticastDelegate;

                            if (value != null) {
                                CheckDelegate(value);
                            }
                        }
                    }
                    currentType = currentType.BaseType;
                }
            }
        }

        public static void CheckDelegate(MulticastDelegate del) {
            // Every method in the invocation list is checked, not only the last one added. The
            // first non-public method stops the check, and its name and declaring type go into the
            // exception message.
            foreach (var d in del.GetInvocationList()) {
                if (!d.Method.IsPublic) {
                    throw new SerializationException(String.Format("SerializationChecker found error! Method {0} in {1} is not public!",
                                                                                        d.Method.Name, d.Method.DeclaringType));
                }
            }
        }
    }
}
