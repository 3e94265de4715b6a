/*
 * Joins two rigidbodies with a ConfigurableJoint built in code when the object wakes, linking
 * connectedFrom to connectedTo. The joint lets the centres drift apart up to a set distance,
 * leaves rotation free, and never breaks.
 */
using UnityEngine;

public class AutomaticJointConnector : MonoBehaviour
{
    [SerializeField]
    GameObject connectedFrom;
    [SerializeField]
    GameObject connectedTo;
    [SerializeField]
    float distanceBetweenCenters;

    void Awake()
    {
        AttachNewFigure(connectedFrom, connectedTo);
    }

    /// <summary>
    /// Adds a new joint on each call, so calling it twice for the same figure stacks two joints.
    /// Both objects need a Rigidbody component.
    /// </summary>
    public void AttachNewFigure(GameObject newFigure, GameObject playerCube)
    {
        Rigidbody figureRb = newFigure.GetComponent<Rigidbody>();
        Rigidbody playerRb = playerCube.GetComponent<Rigidbody>();
        ConfigurableJoint joint = newFigure.AddComponent<ConfigurableJoint>();
        joint.connectedBody = playerRb;

        // Auto-configuration is turned off so the zero anchors below stay in place. That ties the
        // joint to the two object centres.
        joint.autoConfigureConnectedAnchor = false;
        joint.anchor = Vector3.zero;
        joint.connectedAnchor = Vector3.zero;
        // Caps the separation of the two centres at distanceBetweenCenters. With bounciness set to
        // zero, the figure does not spring back off the limit.
        SoftJointLimit linearLimit = new SoftJointLimit
        {
            limit = distanceBetweenCenters,
            bounciness = 0
        };
        joint.linearLimit = linearLimit;
        // --- ФИЗИКА СВЯЗИ ---
        // Ограничиваем максимальное удаление
        joint.xMotion = ConfigurableJointMotion.Limited;
        joint.yMotion = ConfigurableJointMotion.Limited;
        joint.zMotion = ConfigurableJointMotion.Limited;

        // Разрешаем вращение - куб может вращаться свободно
        joint.angularXMotion = ConfigurableJointMotion.Free;
        joint.angularYMotion = ConfigurableJointMotion.Free;
        joint.angularZMotion = ConfigurableJointMotion.Free;

        // Настраиваем "пружину" ограничения
        JointDrive drive = new JointDrive
        {
            positionSpring = 1000f,      // Жесткость
            positionDamper = 100f,       // Демпфирование (гасит колебания)
            maximumForce = Mathf.Infinity
        };

        // The same drive settings go on all three axes, so the pull behaves the same in every
        // direction.
        joint.xDrive = drive;
        joint.yDrive = drive;
        joint.zDrive = drive;

        // Устанавливаем порог разрыва
        joint.breakForce = Mathf.Infinity; // Куб не рвется, только удлиняется
        joint.breakTorque = Mathf.Infinity;

        // Включаем препроцессинг для стабильности
        joint.enablePreprocessing = true;

        // Фигура перестает быть кинематической при подключении
        figureRb.isKinematic = false;
    }
}
