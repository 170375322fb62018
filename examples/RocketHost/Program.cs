// Plays the Unity engine host's part, and no more: it makes the rocket's GameObject, starts its
// script, and runs one fixed update per line of standard input, "axis brake boost push"
// (e.g. "-1 0 1 0"), printing the force added that frame and the rocket's heading.
using Polandball.Code.Controller;
using System;
using System.Globalization;
using UnityEngine;

namespace RocketHost {
    public static class Program {
        public static void Main() {
            GameObject rocket = new GameObject();
            Rigidbody2D body = rocket.AddComponent<Rigidbody2D>();
            rocket.AddComponent<RocketController>();
            rocket.SendMessage("Start");
            Time.deltaTime = 0.02f;

            int frame = 0;
            string line;
            while ((line = Console.ReadLine()) != null) {
                string[] fields = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                float axis;
                if (fields.Length != 4 || !float.TryParse(fields[0], NumberStyles.Float, CultureInfo.InvariantCulture, out axis)
                    || !IsButton(fields[1]) || !IsButton(fields[2]) || !IsButton(fields[3])) {
                    Console.Error.WriteLine("Skipped \"" + line + "\": a frame is axis brake boost push, e.g. -1 0 1 0");
                    continue;
                }

                Input.SetAxis("Horizontal", axis);
                Input.SetButton("Brake", fields[1] == "1");
                Input.SetButton("Boost", fields[2] == "1");
                Input.SetButton("Push", fields[3] == "1");

                body.totalForce = Vector2.zero;
                rocket.SendMessage("FixedUpdate");
                frame++;

                // Heading in degrees, clockwise from straight up.
                Vector3 up = rocket.transform.up;
                double heading = Math.Atan2(up.x, up.y) * 180 / Math.PI;
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "frame {0}: force ({1:F2}, {2:F2}) heading {3:F1}",
                    frame, body.totalForce.x, body.totalForce.y, heading));
            }
        }

        private static bool IsButton(string field) {
            return field == "0" || field == "1";
        }
    }
}
