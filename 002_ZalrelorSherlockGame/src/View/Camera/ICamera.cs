using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Camera
{
    /// <summary>
    /// Wraps a Unity camera.
    /// </summary>
    public interface ICamera
    {
        int   pixelWidth       { get; }
        int   pixelHeight      { get; }
        /// <summary>
        /// Half the view height in world units; together with aspect this gives the view width.
        /// </summary>
        float orthographicSize { get; }
        float aspect           { get; }

        /// <summary>
        /// Exposes the wrapped Unity camera.
        /// </summary>
        UnityEngine.Camera GetCamera();

        // In Unity the near-bottom-left corner of the screen is at 0px, 0px;
        // while the viewport goes from 0 to 1 relative to the screen size.
        // This means that if you convert (0, 0) to viewport coordinates it will become (0, 0, cameraNearPlane? Or 0?).
        Vector3     ScreenToWorldPoint(Vector3 position);
        
        /// <summary>
        /// Возвращает позицию в мире, соответствующую позиции точки экрана в диаппазоне (0-1)x(0-1).
        /// Возвращённое значение учитывает и расстояние z до камеры!
        /// 
        /// Вывод хорошо тестировался только на рендерер-тексте, поэтому при работе с другими объектами стоит быть внимательным
        /// </summary>
        Vector3    ViewportToWorldPoint(Vector3 position);
        
        /// <summary>
        /// Важно, что функция принимает диаппазон входных значений (0-1)x(0-1), а также учитывает расстояние z до камеры.
        /// То есть для метода важно передавать и лложить z на то же насстояние, что есть между камерой и объектом.
        /// Если разница в расстояниях будет слишком большой, то годовные координаты будут определены неправильно,
        /// т.к. среднестатистическй размер объекта будет космически огромным)
        /// </summary>
        Vector3    ViewportToScreenPoint(Vector3 position);
        /// <summary>
        /// Builds a ray from the camera through a pixel point.
        /// </summary>
        Ray         ScreenPointToRay(Vector3 point);
        /// <summary>
        /// The returned z is the distance from the camera.
        /// </summary>
        Vector3     WorldToScreenPoint(Vector3 position);
    }
}
