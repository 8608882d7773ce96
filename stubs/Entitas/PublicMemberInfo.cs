// Small working replacement of the Entitas ECS and its utilities (no registry serves them),
// written from the game's callers: copying a component's public values into another instance.
using System.Reflection;

namespace DesperateDevs.Utils {

    public static class PublicMemberInfoExtension {

        /// <summary>Copies every public instance field and read-write property of source into target.</summary>
        public static void CopyPublicMemberValues(this object source, object target) {
            var type = source.GetType();
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                if (!field.IsInitOnly) {
                    field.SetValue(target, field.GetValue(source));
                }
            }
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0) {
                    property.SetValue(target, property.GetValue(source));
                }
            }
        }
    }
}
