/// <summary>
/// Presenter for CarObj objects; all its behavior comes from ObjPresenterMono.
/// </summary>
public class CarObjPresenter : ObjPresenterMono<CarObjPresenter, CarObj>
{
}
