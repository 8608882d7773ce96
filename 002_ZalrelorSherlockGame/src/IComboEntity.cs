/// <summary>
/// An entity that can be a combo element: bomb, dynamite and rainbow are flags, line carries its
/// axis.
/// </summary>
public interface IComboEntity : IBombComboEntity, IDynamiteComboEntity, IRainbowComboEntity, ILineComboEntity
{
}
