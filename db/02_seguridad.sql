-- UsuarioDA and PerfilDA: users, profiles and their menus.
-- A QA profile is one whose name contains 'QA' (upper case, e.g. 'Analista QA', 'Jefe QA').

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

CREATE FUNCTION EliminarUsuario("UsuarioId" int)
RETURNS void LANGUAGE sql AS $$
    DELETE FROM usuario WHERE UsuarioId = "UsuarioId"
$$;

-- A user with the name of its profile, as the user lists give it.
CREATE VIEW usuario_con_perfil AS
SELECT u.UsuarioId, u.Nombres, u.Login, u.Email, u.PerfilId, p.Nombre AS Perfil, u.Estado
FROM usuario u LEFT JOIN perfil p ON p.PerfilId = u.PerfilId;

CREATE FUNCTION ObtenerUsuarios("Nombre" text)
RETURNS SETOF usuario_con_perfil LANGUAGE sql AS $$
    SELECT * FROM usuario_con_perfil
    WHERE coalesce("Nombre", '') = '' OR Nombres ILIKE '%' || "Nombre" || '%'
    ORDER BY Nombres
$$;

CREATE FUNCTION ObtenerUsuariosXPerfilId("PerfilId" uuid)
RETURNS SETOF usuario_con_perfil LANGUAGE sql AS $$
    SELECT * FROM usuario_con_perfil WHERE PerfilId = "PerfilId" ORDER BY Nombres
$$;

-- @UsuarioId comes as text (UsuarioDA binds BEUsuario.Cod_Usu as String).
CREATE FUNCTION ConsultarUsuarios("UsuarioId" text)
RETURNS SETOF usuario_con_perfil LANGUAGE sql AS $$
    SELECT * FROM usuario_con_perfil WHERE UsuarioId::text = "UsuarioId"
$$;

-- The whole row, password included, for the edit form that saves it back.
CREATE FUNCTION ObtenerDetalleUsuario("UsuarioId" int)
RETURNS SETOF usuario LANGUAGE sql AS $$
    SELECT * FROM usuario WHERE UsuarioId = "UsuarioId"
$$;

-- No row unless the login and password match an active user.
CREATE FUNCTION ValidarUsuario("Login" text, "Password" text)
RETURNS SETOF usuario_con_perfil LANGUAGE sql AS $$
    SELECT v.* FROM usuario_con_perfil v JOIN usuario u ON u.UsuarioId = v.UsuarioId
    WHERE u.Login = "Login" AND u.Password = "Password" AND u.Estado
$$;

-- Changes nothing unless @PasswordAntiguo is the stored password.
CREATE FUNCTION ActualizarPassword("Login" text, "PasswordNuevo" text, "PasswordAntiguo" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE usuario SET Password = "PasswordNuevo"
    WHERE Login = "Login" AND Password = "PasswordAntiguo"
$$;

CREATE FUNCTION RecuperarPassword("Login" text)
RETURNS TABLE (Email text, Password text) LANGUAGE sql AS $$
    SELECT Email, Password FROM usuario WHERE Login = "Login"
$$;

-- The people named on the RDC of the observation report, each once.
CREATE FUNCTION ObtenerUsuariosRDC("Cod_InfObs" int)
RETURNS TABLE (UsuarioId int, Nombres text, Email text) LANGUAGE sql AS $$
    SELECT u.UsuarioId, u.Nombres, u.Email
    FROM observacion o
    JOIN rdc r ON r.Cod_Rdc = o.Cod_RDC
    JOIN usuario u ON u.UsuarioId IN (r.Cod_CCNN, r.Cod_JP, r.Cod_JQA, r.Cod_Desa, r.Cod_AQA, r.Cod_Usu)
    WHERE o.Cod_InfObs = "Cod_InfObs"
    ORDER BY u.Nombres
$$;

-- The users of a QA profile; @UsuarioId 0 gives all of them.
CREATE FUNCTION ObtenerUsuariosQA("UsuarioId" int)
RETURNS SETOF usuario_con_perfil LANGUAGE sql AS $$
    SELECT * FROM usuario_con_perfil
    WHERE Perfil LIKE '%QA%' AND ("UsuarioId" = 0 OR UsuarioId = "UsuarioId")
    ORDER BY Nombres
$$;

-- The profile key comes from the caller: a key not stored yet makes a row under it.
CREATE FUNCTION InsertarPerfil("PerfilId" uuid, "Nombre" text, "Descripcion" text, "LogUsuarioId" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO perfil (PerfilId, Nombre, Descripcion, LogUsuarioId)
    VALUES ("PerfilId", "Nombre", "Descripcion", "LogUsuarioId")
    ON CONFLICT (PerfilId) DO UPDATE
    SET Nombre = EXCLUDED.Nombre, Descripcion = EXCLUDED.Descripcion, LogUsuarioId = EXCLUDED.LogUsuarioId
$$;

-- 1 when the profile was deleted (its menu links go with it), 0 when users still hold it.
CREATE FUNCTION EliminarPerfil("PerfilId" uuid)
RETURNS int LANGUAGE sql AS $$
    WITH borrado AS (
        DELETE FROM perfil
        WHERE PerfilId = "PerfilId" AND NOT EXISTS (SELECT 1 FROM usuario WHERE PerfilId = "PerfilId")
        RETURNING 1)
    SELECT count(*)::int FROM borrado
$$;

CREATE FUNCTION ObtenerPerfiles("Nombre" text)
RETURNS SETOF perfil LANGUAGE sql AS $$
    SELECT * FROM perfil
    WHERE coalesce("Nombre", '') = '' OR Nombre ILIKE '%' || "Nombre" || '%'
    ORDER BY Nombre
$$;

CREATE FUNCTION ObtenerMenuXPerfilId("PerfilId" uuid)
RETURNS SETOF menu LANGUAGE sql AS $$
    SELECT m.* FROM menu m JOIN perfil_menu pm ON pm.MenuId = m.MenuId
    WHERE pm.PerfilId = "PerfilId"
    ORDER BY m.Orden
$$;

CREATE FUNCTION ObtenerMenuDisponibleXPerfilId("PerfilId" uuid)
RETURNS SETOF menu LANGUAGE sql AS $$
    SELECT * FROM menu m
    WHERE NOT EXISTS (SELECT 1 FROM perfil_menu pm WHERE pm.MenuId = m.MenuId AND pm.PerfilId = "PerfilId")
    ORDER BY Orden
$$;

-- Linking a menu the profile already has changes nothing.
CREATE FUNCTION InsertarPerfilUsuario("PerfilId" uuid, "MenuId" uuid)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO perfil_menu (PerfilId, MenuId) VALUES ("PerfilId", "MenuId")
    ON CONFLICT DO NOTHING
$$;

CREATE FUNCTION EliminarPerfilUsuario("PerfilId" uuid, "MenuId" uuid)
RETURNS void LANGUAGE sql AS $$
    DELETE FROM perfil_menu WHERE PerfilId = "PerfilId" AND MenuId = "MenuId"
$$;

CREATE FUNCTION ObtenerMenuPrincipal("PerfilId" uuid)
RETURNS SETOF menu LANGUAGE sql AS $$
    SELECT * FROM ObtenerMenuXPerfilId("PerfilId")
$$;
