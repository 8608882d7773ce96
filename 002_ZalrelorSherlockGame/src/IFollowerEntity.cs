using Entitas;

/// <summary>
/// An entity of any context that holds Follower; the accessors follow the Entitas component pattern.
/// </summary>
public interface IFollowerEntity : IEntity
{
    bool isFollower { get; set; }
}
