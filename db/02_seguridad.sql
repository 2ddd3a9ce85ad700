-- UsuarioDA and PerfilDA: users, profiles and their menus.

-- A user key that is not stored yet (0 for a new user) makes a row under a generated key.
CREATE FUNCTION InsertarUsuario("UsuarioId" int, "Nombres" text, "Login" text, "Email" text,
    "Password" text, "PerfilId" uuid, "LogUsuarioId" int, "Estado" boolean)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE usuario SET Nombres = "Nombres", Login = "Login", Email = "Email", Password = "Password",
        PerfilId = "PerfilId", LogUsuarioId = "LogUsuarioId", Estado = "Estado"
    WHERE UsuarioId = "UsuarioId";
    IF NOT FOUND THEN
        INSERT INTO usuario (Nombres, Login, Email, Password, PerfilId, LogUsuarioId, Estado)
        VALUES ("Nombres", "Login", "Email", "Password", "PerfilId", "LogUsuarioId", "Estado");
    END IF;
END
$$;

CREATE FUNCTION ObtenerUsuarios("Nombre" text)
RETURNS TABLE (UsuarioId int, Nombres text, Login text, Email text, PerfilId uuid, Perfil text, Estado boolean)
LANGUAGE sql AS $$
    SELECT u.UsuarioId, u.Nombres, u.Login, u.Email, u.PerfilId, p.Nombre, u.Estado
    FROM usuario u LEFT JOIN perfil p ON p.PerfilId = u.PerfilId
    WHERE coalesce("Nombre", '') = '' OR u.Nombres ILIKE '%' || "Nombre" || '%'
    ORDER BY u.Nombres
$$;

-- The profile key comes from the caller: a key not stored yet makes a row under it.
CREATE FUNCTION InsertarPerfil("PerfilId" uuid, "Nombre" text, "Descripcion" text, "LogUsuarioId" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO perfil (PerfilId, Nombre, Descripcion, LogUsuarioId)
    VALUES ("PerfilId", "Nombre", "Descripcion", "LogUsuarioId")
    ON CONFLICT (PerfilId) DO UPDATE
    SET Nombre = EXCLUDED.Nombre, Descripcion = EXCLUDED.Descripcion, LogUsuarioId = EXCLUDED.LogUsuarioId
$$;

CREATE FUNCTION ObtenerPerfiles("Nombre" text)
RETURNS SETOF perfil LANGUAGE sql AS $$
    SELECT * FROM perfil
    WHERE coalesce("Nombre", '') = '' OR Nombre ILIKE '%' || "Nombre" || '%'
    ORDER BY Nombre
$$;
