using UnityEngine;

/// <summary>
/// Holds a tail body near the target cube using a breakable ConfigurableJoint.
/// </summary>
[RequireComponent(typeof(Rigidbody), typeof(ConfigurableJoint))]
public class PhysicalTail : MonoBehaviour
{
    [Header("Целевой объект (ГГ-куб)")]
    public Transform target;

    [Header("Расстояние от центра ГГ")]
    public float distance = 1.5f;

    [Header("Жесткость удержания дистанции")]
    public float positionSpring = 1000f;
    public float positionDamper = 100f;

    [Header("Настройки разрыва")]
    public float breakForce = 80f;
    public float breakTorque = 80f;

    private ConfigurableJoint joint;
    private Rigidbody rb;
    private Rigidbody targetRB;
    private bool isConnected = true;

    void Start()
    {
        // Получаем компоненты
        rb = GetComponent<Rigidbody>();
        joint = GetComponent<ConfigurableJoint>();
        // target must be assigned before Start runs.
        targetRB = target.GetComponent<Rigidbody>();

        // Настраиваем физику объекта
        rb.interpolation = RigidbodyInterpolation.Interpolate;
        // Interpolation smooths the rendering, and speculative continuous detection helps a fast
        // tail avoid passing through colliders.
        rb.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
        rb.useGravity = true;

        // Настраиваем сустав
        joint.connectedBody = targetRB;
        joint.autoConfigureConnectedAnchor = false;

        // ВАЖНО: Устанавливаем якоря правильно
        // Якорь в координатах объекта с частью (относительно его центра)
        joint.anchor = Vector3.zero;

        // Якорь в координатах связанного тела (куба ГГ)
        // Вычисляем точку на расстоянии distance от центра ГГ
        Vector3 direction = (transform.position - target.position).normalized;
        // normalized returns zero when the tail sits on the target's centre, so a fallback
        // direction is needed.
        if (direction.magnitude < 0.1f)
            direction = Vector3.back; // Если объекты совпадают, ставим хвост за кубом

        // With a distance of 1.5 behind the cube, the anchor is (0, 0, -1.5).
        joint.connectedAnchor = direction * distance;

        // Блокируем перемещение по всем осям
        joint.xMotion = ConfigurableJointMotion.Locked;
        joint.yMotion = ConfigurableJointMotion.Locked;
        joint.zMotion = ConfigurableJointMotion.Locked;

        // Вращение свободно
        joint.angularXMotion = ConfigurableJointMotion.Free;
        joint.angularYMotion = ConfigurableJointMotion.Free;
        joint.angularZMotion = ConfigurableJointMotion.Free;

        // Порог разрыва
        joint.breakForce = breakForce;
        joint.breakTorque = breakTorque;

        // Препроцессинг для стабильности
        joint.enablePreprocessing = true;

        // Игнорируем коллизию между хвостом и кубом ГГ
        Collider tailCollider = GetComponent<Collider>();
        Collider targetCollider = target.GetComponent<Collider>();

        if (tailCollider != null && targetCollider != null)
        {
            // Without this, the tail and cube colliders would push against the joint.
            Physics.IgnoreCollision(tailCollider, targetCollider, true);
        }

        isConnected = true;

        // Включаем ограничения движения
        joint.xMotion = ConfigurableJointMotion.Limited;
        joint.yMotion = ConfigurableJointMotion.Limited;
        joint.zMotion = ConfigurableJointMotion.Limited;

        // Настраиваем "пружину" ограничения позиции
        SoftJointLimit limit = new SoftJointLimit
        {
            limit = distance * 0.2f,  // Допустимое отклонение от заданной дистанции (20%)
            bounciness = 0.3f
        };
        joint.linearLimit = limit;

        // Настройка силы удержания на правильном расстоянии
        JointDrive drive = new JointDrive
        {
            positionSpring = this.positionSpring, // Сила притяжения к заданной точке
            positionDamper = this.positionDamper, // Демпфирование для плавности
            maximumForce = Mathf.Infinity    // Сила может быть любой
        };

        joint.xDrive = drive;
        joint.yDrive = drive;
        joint.zDrive = drive;
    }

    void FixedUpdate()
    {
        // Если соединение разорвано, ничего не делаем
        if (!isConnected || target == null || joint == null)
            return;

        // Динамически обновляем позицию связанной точки для лучшего контроля
        Vector3 direction = (transform.position - target.position).normalized;

        if (direction.magnitude > 0.01f)
        {
            // Вычисляем точку назначения на заданной дистанции
            Vector3 desiredAnchorPosition = target.position + direction * distance;
            // Переводим в локальные координаты куба ГГ
            joint.connectedAnchor = target.InverseTransformPoint(desiredAnchorPosition);
        }
    }

    // Событие, вызываемое при разрыве соединения
    void OnJointBreak(float breakForce)
    {
        // Setting this stops FixedUpdate from touching the joint.
        isConnected = false;
        Debug.Log($"Цепь разорвана! Сила: {breakForce}");

        // Включаем гравитацию для эффекта падения
        rb.useGravity = true;

        // Уничтожаем компонент Joint, потому что он уже неактивен
        if (joint != null)
        {
            Destroy(joint);
            joint = null;
        }
    }

    // Метод для ручного разрыва цепи (вызывается из других скриптов)
    public void Detach()
    {
        // Repeated calls do nothing.
        if (!isConnected) return;

        isConnected = false;

        // Разрываем соединение программно
        if (joint != null)
        {
            Destroy(joint);
            joint = null;
        }

        // Включаем гравитацию для эффекта падения
        rb.useGravity = true;
    }
}
