// Small working replacement of the Entitas ECS (no registry serves it), written from the game's
// callers: a game object linked to the entity that it shows.
using UnityEngine;

namespace Entitas.Unity {

    /// <summary>Holds the entity of a game object and retains it while linked.</summary>
    public class EntityLink : MonoBehaviour {

        public IEntity entity { get; private set; }

        public void Link(IEntity entity, IContext context) {
            if (this.entity != null) {
                throw new EntitasException("EntityLink is already linked to " + this.entity + "!", "Unlink it first.");
            }
            this.entity = entity;
            entity.Retain(this);
        }

        public void Unlink() {
            if (entity == null) {
                throw new EntitasException("EntityLink is not linked to an entity!", "Link it first.");
            }
            entity.Release(this);
            entity = null;
        }
    }

    public static class GameObjectEntityLinkExtension {

        /// <summary>The game object's link, or null when it has none.</summary>
        public static EntityLink GetEntityLink(this GameObject gameObject) {
            return gameObject.GetComponent<EntityLink>();
        }

        /// <summary>Links the game object to the entity, adding a link component when it has none.</summary>
        public static EntityLink Link(this GameObject gameObject, IEntity entity, IContext context) {
            var link = gameObject.GetEntityLink();
            if (link == null) {
                link = gameObject.AddComponent<EntityLink>();
            }
            link.Link(entity, context);
            return link;
        }

        /// <summary>Releases the linked entity; throws when the game object is not linked.</summary>
        public static void Unlink(this GameObject gameObject) {
            var link = gameObject.GetEntityLink();
            if (link == null) {
                throw new EntitasException("Cannot unlink " + gameObject + "!", "The game object has no EntityLink.");
            }
            link.Unlink();
        }
    }
}
