// Stand-in for Standard Assets' MouseLook, not the game's code: a small replacement written from PlayerMovement's
// calls. The mouse's X turns the character about Y, its Y tilts the camera, and the cursor is locked or free.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class MouseLook
    {
        private Quaternion m_characterRotation;
        private Quaternion m_cameraRotation;
        private float m_yaw;
        private float m_pitch;
        private bool m_cursorLocked;

        public void Init(Transform _character, Transform _camera)
        {
            m_characterRotation = _character.localRotation;
            m_cameraRotation = _camera.localRotation;
        }

        // Tilted no further than straight up and straight down.
        public void LookRotation(Transform _character, Transform _camera)
        {
            m_yaw += Input.GetAxis("Mouse X");
            m_pitch = Mathf.Clamp(m_pitch - Input.GetAxis("Mouse Y"), -90f, 90f);
            _character.localRotation = m_characterRotation * Quaternion.Euler(0f, m_yaw, 0f);
            _camera.localRotation = m_cameraRotation * Quaternion.Euler(m_pitch, 0f, 0f);
        }

        public void SetCursorLock(bool _value)
        {
            m_cursorLocked = _value;
            UpdateCursorLock();
        }

        public void UpdateCursorLock()
        {
            Cursor.lockState = m_cursorLocked ? CursorLockMode.Locked : CursorLockMode.None;
            Cursor.visible = !m_cursorLocked;
        }
    }
}
