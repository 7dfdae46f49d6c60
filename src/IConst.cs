/// <summary>
/// Declares an empty class that holds no fields, methods, constants or state.
/// </summary>
public class IConst  
{
    
}
