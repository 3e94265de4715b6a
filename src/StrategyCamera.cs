using UnityEngine;

/// <summary>
/// Orbits the target on a sphere of radius distance. Dragging with the right mouse button changes
/// the yaw and pitch.
/// </summary>
public class StrategyCamera : MonoBehaviour
{
    [Header("Целевой объект")]
    [SerializeField] private Transform target; // Куб, за которым следим

    [Header("Настройки камеры")]
    [SerializeField] private float distance = 10f;           // Расстояние от цели
    [SerializeField] private float height = 8f;              // Высота камеры
    [SerializeField] private float defaultAngle = 45f;       // Угол по умолчанию

    [Header("Настройки вращения")]
    [SerializeField] private float rotationSpeed = 2f;       // Скорость вращения
    [SerializeField] private float minVerticalAngle = 20f;   // Минимальный угол наклона
    [SerializeField] private float maxVerticalAngle = 70f;   // Максимальный угол наклона

    [Header("Сглаживание")]
    [SerializeField] private float smoothSpeed = 5f;         // Скорость сглаживания

    private float currentHorizontalAngle; // Текущий угол по горизонтали (вокруг Y)
    private float currentVerticalAngle = 45f; // Текущий угол по вертикали
    private Vector3 smoothVelocity = Vector3.zero;
    private Vector3 targetPosition;

    void Start()
    {
        if (target == null)
        {
            // Ищем объект с тегом Player
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                target = player.transform;
            }
            else
            {
                Debug.LogWarning("Цель не найдена! Установите target в инспекторе или добавьте тег 'Player'.");
            }
        }

        // The starting angles come from the camera's scene placement, so it begins on the same
        // side of the target.
        if (target != null)
        {
            // Инициализируем начальное положение камеры
            Vector3 initialDirection = (transform.position - target.position).normalized;
            // Atan2(x, z) matches the offset formula below, where a yaw of 0 places the camera
            // along the target's +z.
            currentHorizontalAngle = Mathf.Atan2(initialDirection.x, initialDirection.z) * Mathf.Rad2Deg;
            // This pitch is not clamped until the first rotation with the right mouse button.
            currentVerticalAngle = Mathf.Asin(initialDirection.y) * Mathf.Rad2Deg;

            // Если начальные углы не заданы, устанавливаем по умолчанию
            if (float.IsNaN(currentHorizontalAngle))
            {
                currentHorizontalAngle = 0f;
            }
            if (float.IsNaN(currentVerticalAngle))
            {
                currentVerticalAngle = defaultAngle;
                return;
            }
        }
        else
        {
            // Значения по умолчанию, если цель не найдена
            currentHorizontalAngle = 0f;
            currentVerticalAngle = defaultAngle;
        }
    }

    void LateUpdate()
    {
        if (target == null) return;

        // Обработка вращения (только при нажатой правой кнопке мыши)
        HandleRotation();

        // Обновление позиции камеры
        UpdateCameraPosition();
    }

    void HandleRotation()
    {
        // Вращаем камеру только при зажатой правой кнопке мыши
        if (Input.GetMouseButton(1)) // 1 = правая кнопка мыши
        {
            float mouseX = Input.GetAxis("Mouse X");
            float mouseY = Input.GetAxis("Mouse Y");

            // Вращение вокруг оси Y (влево-вправо)
            currentHorizontalAngle += mouseX * rotationSpeed;

            // Вращение вверх-вниз с ограничением
            currentVerticalAngle -= mouseY * rotationSpeed;
            // With the default limits, the pitch stays between 20 and 70 degrees.
            currentVerticalAngle = Mathf.Clamp(currentVerticalAngle, minVerticalAngle, maxVerticalAngle);
        }
    }

    void UpdateCameraPosition()
    {
        // Вычисляем позицию камеры на основе углов и расстояния
        float horizontalRad = currentHorizontalAngle * Mathf.Deg2Rad;
        float verticalRad = currentVerticalAngle * Mathf.Deg2Rad;

        // Расчет смещения камеры
        float offsetX = distance * Mathf.Cos(verticalRad);
        float offsetY = distance * Mathf.Sin(verticalRad);

        // Позиция камеры относительно цели
        Vector3 offset = new Vector3(
            offsetX * Mathf.Sin(horizontalRad),
            offsetY,
            offsetX * Mathf.Cos(horizontalRad)
        );

        // Целевая позиция камеры
        targetPosition = target.position + offset;

        // Плавное движение камеры
        transform.position = Vector3.SmoothDamp(
            transform.position,
            targetPosition,
            ref smoothVelocity,
            1f / smoothSpeed
        );

        // Камера всегда смотрит на цель
        transform.LookAt(target.position + Vector3.up * 0.5f);
    }

    // Метод для установки цели вручную
    public void SetTarget(Transform newTarget)
    {
        target = newTarget;
    }

    // Метод для сброса камеры в начальное положение
    public void ResetCamera()
    {
        // Only the angles are reset, so the camera eases to the new spot through SmoothDamp.
        currentHorizontalAngle = 0f;
        currentVerticalAngle = defaultAngle;
    }

    // Визуализация в редакторе
    void OnDrawGizmosSelected()
    {
        if (target == null) return;

        // Рисуем сферу вокруг цели
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(target.position, 0.5f);

        // Рисуем линию от камеры к цели
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(target.position, transform.position);

        // Показываем направление камеры
        Gizmos.color = Color.blue;
        Vector3 direction = (transform.position - target.position).normalized;
        // The ray's length equals distance along the camera's current direction.
        Gizmos.DrawRay(target.position, direction * distance);
    }
}
